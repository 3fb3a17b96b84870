/*
 * Detaches the trail while the player is grounded and reattaches it a set delay after the player
 * leaves the ground.
 */
using UnityEngine;

public class PlayerTrail : MonoBehaviour {
    public float trailActivationTime;
    public ParticleSystem particles;
    public TrailRenderer trail;
    public PlayerMovement playerMovement;
    public Rigidbody2D playerBody;

    float particleRate;
    float trailTime;
    Transform trailParent;
    
    // Use this for initialization
    void Start () {
        particleRate = particles.emission.rateOverTimeMultiplier;
        trailTime = trail.time;
        trailParent = transform.parent;
    }
    
    // Update is called once per frame
    void Update () {
        if (trail.transform.parent != null && playerMovement.isGrounded()) {
            trail.transform.parent = null;
            // Drops any reattachment still pending from the last airborne stretch.
            CancelInvoke();
        } else if (trail.transform.parent == null && !playerMovement.isGrounded()) {
            // This is issued again every frame while the player is airborne and the trail has no
            // parent.
            Invoke("activateTrail", trailActivationTime);
        }
    }

    void activateTrail() {
        // Restores the parent saved in Start and centres the trail on it.
        transform.parent = trailParent;
        trail.transform.localPosition = Vector3.zero;
    }
}
