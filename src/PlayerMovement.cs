/*
 * Rolls a ball by driving its angular velocity toward the arrow-key input each physics step, with
 * air steering and a custom gravity force added every FixedUpdate. Update handles jumping,
 * restarts and scene skips. Collisions with Ground objects set grounded and turn gravity toward
 * the contact point, so the ball clings to walls and ceilings. Leaving a surface either unsticks
 * at once or starts a timer that updateStick counts down. jumpBuffer, set to 3 on a jump, makes
 * updateColliding ignore contacts for three physics steps so the ball can leave the surface.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    //Physics
    public float moveTorque;
    private float gravityMagnitude = 147.15001f;
    public float torqueGravityScale;

    public float maxSpeed;
    public float maxSlowSpeed;
    /// <summary>
    /// Used as a torque multiplier while the current spin opposes the pressed direction.
    /// </summary>
    public float reverseMult;//How much faster this object will go in the other direction

    public float dampenTorque;

    public float unstickTime;//How long it takes for the player to unstick from a surface when not touching the ground

    public float airMoveForce;
    public float airMoveReverseMult;
    public float maxAirMoveSpeed;

    public float groundVelocityJumpMult;

    public float minJumpForce;
    public float maxJumpForce;//How powerful the player's jump is and how high it goes
    public float maxJumpSpeed;


    public float minJumpParticleSpeed;

    public LayerMask groundCollisionMask;
    public Transform leftGroundSensor;
    public Transform rightGroundSensor;

    public ParticleSystem jumpParticles;
    public ParticleSystem trailParticles;

    public Animator ballAnimator;
    public PlayerAnimation playerAnimation;
    Rigidbody2D playerBody;
    CircleCollider2D circleCollider;

    bool grounded;
    bool bufferGrounded; //whether the player is potentially grounded due to buffer
    float unstickTimer;

    public Transform parentDummy;
    public ParticleSystem dustParticles;

    /// <summary>
    /// Counted down once per FixedUpdate; while above zero, ground collisions are ignored.
    /// </summary>
    public int jumpBuffer;

    Vector2 groundVelocity;

    /// <summary>
    /// Applied as a force every FixedUpdate; it points straight down when unstuck and toward the
    /// contact point when grounded.
    /// </summary>
    public Vector2 gravity;

    public AudioSource sfxSource;

    public AudioClip jumpClip;


    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;//60fps
        Cursor.visible = false;
        playerBody = GetComponentInChildren<Rigidbody2D>();
        circleCollider = GetComponentInChildren<CircleCollider2D>();
        grounded = false;
        gravity = Vector2.down * gravityMagnitude;
        parentDummy = transform.parent;
    }


    public void ResetPlayer()
    {
        unstick();
        // unstick adds the ground velocity boost first, and the zeroing here then discards it.
        playerBody.velocity = Vector2.zero;
        playerBody.angularVelocity = 0;
    }

    void FixedUpdate()
    {
        updateHorizontalMovement();

        // Air steering stops pushing once speed in that direction reaches maxAirMoveSpeed;
        // airMoveReverseMult scales the push while the ball still moves the other way.
        if (!isGrounded())
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                if (playerBody.velocity.x > -maxAirMoveSpeed) playerBody.AddForce(Vector3.left * airMoveForce * (playerBody.velocity.x > 0 ? airMoveReverseMult : 1));
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                if (playerBody.velocity.x < maxAirMoveSpeed) playerBody.AddForce(Vector3.right * airMoveForce * (playerBody.velocity.x < 0 ? airMoveReverseMult : 1));
            }
        }

        if (jumpBuffer > 0) jumpBuffer--;

        playerBody.AddForce(gravity);
    }


    void updateHorizontalMovement()
    {
        // A positive angular velocity is counterclockwise, which rolls the ball left, so Left
        // gives a positive target.
        float maxVel = !isBrakeOn() ? maxSpeed : maxSlowSpeed;
        float playerVel = playerBody.angularVelocity;
        float targetVel = 0;

        //Calculate target angular velocity
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            targetVel = maxVel;
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            targetVel = -maxVel;
        }

        float t = moveTorque;

        // With torqueGravityScale 1 and gravity twice the default, torque doubles; with scale 0
        // the factor is always 1.
        t *= Mathf.Pow(gravity.magnitude / gravityMagnitude, torqueGravityScale);

        //Code cheat to make turning around faster
        if (Mathf.Sign(playerVel) != Mathf.Sign(targetVel) && playerVel != 0 && targetVel != 0)
        {
            // The zero checks above matter because Mathf.Sign returns 1 for zero, so a stopped
            // ball or released keys would otherwise count as reversing.
            t *= reverseMult;
            playerBody.AddTorque(t * Mathf.Sign(targetVel));
        }
        //Add torque to accelerate
        else if (Mathf.Abs(playerVel) < Mathf.Abs(targetVel))
        {
            playerBody.AddTorque(t * Mathf.Sign(targetVel));
            //Clamp velocity to target velocity if it surpasses it.
            if (Mathf.Abs(playerBody.angularVelocity) > Mathf.Abs(targetVel)) playerBody.angularVelocity = targetVel;

        }
        else
        {
            // Reached when spin already meets or exceeds the target, including no input (target
            // 0). Only the brake slows it, by dampenTorque per step, snapping when close: at 500,
            // target 200, dampen 50, it goes 450, 400 … 250, then 200.
            if(isBrakeOn() && Mathf.Abs(playerBody.angularVelocity) > Mathf.Abs(targetVel))
            {
                if (Mathf.Abs(playerBody.angularVelocity - targetVel) <= dampenTorque)
                {
                    playerBody.angularVelocity = targetVel;
                }
                else playerBody.angularVelocity -= dampenTorque * Mathf.Sign(targetVel != 0 ? targetVel : playerBody.angularVelocity);
            }
        }

    }

    bool isBrakeOn()
    {
        return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
    }

    private void Update()
    {
        // Counts the unstick timer down in frame time, not physics steps.
        updateStick();

        // R, or falling below y = -75, reloads the current scene.
        if(Input.GetKeyDown(KeyCode.R) || transform.position.y < -75)
        {
            SceneShifter.instance.shift(SceneShifter.resetShiftTime, SceneManager.GetActiveScene().buildIndex);
        }

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (isGrounded())
            {
                //Clamp maximum initial movement.
                if (playerBody.velocity.magnitude > maxJumpSpeed)
                {
                    // Caps speed before the jump so momentum plus jump force stays bounded.
                    playerBody.velocity = playerBody.velocity.normalized * maxJumpSpeed;
                }

                //Calculate jump with force scaling and add force
                Vector2 jumpVector = -gravity.normalized * Mathf.Lerp(maxJumpForce, minJumpForce, Mathf.Abs(gravity.y) / gravity.magnitude);
                // The Lerp weight is |gravity.y| / |gravity|: a floor or ceiling gives 1 and
                // minJumpForce, a vertical wall gives 0 and maxJumpForce, and a 45° slope gives
                // about 0.71. The force points opposite gravity, away from the surface.
                playerBody.AddForce(jumpVector);

                //Disconnect from surface
                
                unstick();

                // Set after unstick, so contacts during the next three physics steps cannot
                // re-ground the ball and bend gravity back toward the surface.
                jumpBuffer = 3;

                if (playerBody.velocity.magnitude >= minJumpParticleSpeed)
                {
                    jumpParticles.transform.parent.position = dustParticles.transform.position;
                    jumpParticles.transform.parent.eulerAngles = new Vector3(0, 0, MathHelper.getAngle(transform.position - jumpParticles.transform.parent.position) - 90);
                    jumpParticles.Play();
                }

                ballAnimator.SetTrigger("Bounce");
                sfxSource.PlayOneShot(jumpClip);
                sfxSource.pitch = Random.Range(.95f,1.05f);
            }
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            // N advances unless the scene name contains "Lost"; P goes back only above build index
            // 0.
            if (!SceneManager.GetActiveScene().name.Contains("Lost"))
            {
                SceneShifter.instance.shift(0.5f, SceneManager.GetActiveScene().buildIndex+1);
                return;
            }
            
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            if (SceneManager.GetActiveScene().buildIndex > 0)
            {
                SceneShifter.instance.shift(0.5f, SceneManager.GetActiveScene().buildIndex - 1);
            }

        }
    }


    //Detect grounded and landed using collision box instead of going into the ground
    //Introduces less jitter
    private void OnCollisionStay2D(Collision2D collision)
    {
        // Stay and Enter both pass true, so gravity is recomputed from the latest contact on every
        // contact step.
        updateColliding(collision, true);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        updateColliding(collision, true);

    }


    private void OnCollisionExit2D(Collision2D collision)
    {
        updateColliding(collision, false);
    }



    //Buffered ground
    private void OnTriggerEnter2D(Collider2D collision)
    {
        triggerCollide(collision,true);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        triggerCollide(collision, true);
    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        triggerCollide(collision, false);
    }

    void triggerCollide(Collider2D collision,bool collided)
    {
        // Any Ground trigger sets the flag, and exiting any one clears it, even if another still
        // overlaps.
        Ground ground = collision.GetComponentInChildren<Ground>();
        if (ground != null)
        {
            bufferGrounded = collided;
        }
    }


    void updateColliding(Collision2D collision,bool collided)
    {
        Ground ground = collision.gameObject.GetComponentInChildren<Ground>();
        if(ground != null && jumpBuffer <= 0)
        {
            

            if (collided)
            {
                grounded = true;
                // Gravity aims at the first contact point. With speed 10, gravitySpeedScaling 0.5
                // and gravityMult 1, it is about 147.15 × 3.16 ≈ 465. With a positive scaling, a
                // ball at rest gets zero gravity.
                gravity = (collision.contacts[0].point - (Vector2) transform.position).normalized * gravityMagnitude * ground.gravityMult * Mathf.Pow(playerBody.velocity.magnitude,ground.gravitySpeedScaling);
                groundVelocity = ground.velocity;

                if (ground.gameObject.tag.Contains("Moving"))
                {
                    // Parenting to the platform's parent carries the ball with it; unstick clears
                    // the parent.
                    transform.parent = ground.transform.parent;
                }
                
            }
            else
            {
                // A non-positive stickBuffer unsticks at once; otherwise updateStick waits
                // stickBuffer seconds.
                if(ground.stickBuffer <= 0f || jumpBuffer > 0)
                {
                    unstick();
                }
                else
                {
                    unstickTimer = ground.stickBuffer;
                }
            }
        }
    }


    void unstick()
    {
        gravity = Vector2.down * gravityMagnitude;
        grounded = false;
        transform.parent = null;
        // groundVelocity is never cleared, so every unstick re-adds the last ground's velocity
        // scaled by groundVelocityJumpMult.
        playerBody.velocity += groundVelocity * groundVelocityJumpMult;

        var skidParticleSystem = dustParticles.main;
        skidParticleSystem.simulationSpace = ParticleSystemSimulationSpace.World;
    }


    public bool isGrounded()
    {
        return grounded;
    }


    void updateStick()
    {
        if(unstickTimer > 0)
        {
            unstickTimer -= Time.deltaTime;
            // If a ground trigger still overlaps when the timer expires, nothing happens and the
            // timer stays at or below zero. The ball stays stuck until another exit or a jump.
            if(unstickTimer <= 0 && !bufferGrounded)
            {
                unstick();
            }
        }
    }
}
