using UnityEngine;

public class SoundPlayer : MonoBehaviour {
    public AudioSource rollSource;
    public AudioClip rollClip;
    public PlayerMovement playerMovement;
    public Rigidbody2D playerBody;
    public float distancePerSound;
    public Vector2 pitchRange;
    public Vector2 angVelocityRange;

    float rollTimer;
    
    // Use this for initialization
    void Start () {
        rollTimer = 0;
    }
    
    // Update is called once per frame
    void Update () {
        // Pan follows the ball's horizontal position each frame; the pitch set in makeRollSound
        // stays.
        rollSource.panStereo = AudioHelper.getAudioPan(transform.position.x, 1);
    }

    void makeRollSound() {
        rollSource.PlayOneShot(rollClip);
        // Maps angular velocity linearly into the pitch range; Lerp clamps, so speeds outside the
        // range give the end pitches.
        rollSource.pitch = Mathf.Lerp(pitchRange.x, pitchRange.y, (playerBody.angularVelocity - angVelocityRange.x) / (angVelocityRange.y - angVelocityRange.x));
    }
}
