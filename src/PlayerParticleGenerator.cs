/*
 * Shows skid particles only while the player is grounded and spinning faster than
 * skidActivationSpeed. The emitter keeps playing, and its rate multiplier switches between zero
 * and the value captured at Start. Collision callbacks move the emitter to the first contact
 * point.
 */
using UnityEngine;

public class PlayerParticleGenerator : MonoBehaviour
{
    public float skidActivationSpeed;
    public Rigidbody2D playerBody;
    public ParticleSystem skidParticles;
    public PlayerMovement playerMovement;

    float skidParticlesMult;
    // Start is called before the first frame update
    void Start()
    {
        // The configured rate must be read before it is zeroed, so LateUpdate can restore it.
        skidParticlesMult = skidParticles.emission.rateOverTimeMultiplier;

        var skidEmission = skidParticles.emission;
        skidEmission.rateOverTimeMultiplier = 0f;
        skidParticles.Play();
    }

    private void LateUpdate()
    {
        var skidEmission = skidParticles.emission;

        
        if (!playerMovement.isGrounded() || Mathf.Abs(playerBody.angularVelocity) <= skidActivationSpeed)
        {
            skidEmission.rateOverTimeMultiplier = 0f;
        }
        else skidEmission.rateOverTimeMultiplier = skidParticlesMult;
    }


    private void OnCollisionStay2D(Collision2D collision)
    {
        skidParticles.transform.position = collision.contacts[0].point;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        skidParticles.transform.position = collision.contacts[0].point;
    }
}
