/*
 * When the player first reaches the goal, it stops player control and camera zoom, scales the
 * body's speed and drag, nudges the body toward the goal, ends the timer, shows the end text and
 * stops two particle emitters. After that, each frame eases linear speed down to minSpeed and spin
 * down to zero, and Space moves on to the next scene in build order.
 */
using UnityEngine;

public class Goal : MonoBehaviour
{
	bool levelEnded = false;

	public float initialSpeedMult;
	public float minSpeed, speedAcc;
	public float angularSpeedAcc;

	Rigidbody2D playerBody;

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (!levelEnded)
		{
			// Checks both the collider's own name and its root's name, so a collider on a child of
			// the player also counts.
			if (collision.transform.name.Contains("Player") || collision.transform.root.name.Contains("Player"))
			{
				endLevel(collision.gameObject);
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (levelEnded)
		{
			if (Input.GetKeyDown(KeyCode.Space))
			{
				SceneShifter.instance.shift(0.75f, gameObject.scene.buildIndex + 1);
				Time.timeScale = 1;
			}
			if(playerBody.velocity.magnitude > minSpeed)
			{
				float newMagnitude = playerBody.velocity.magnitude - speedAcc * Time.deltaTime;
				// Clamping stops the slowdown at minSpeed; e.g. speed 6, minSpeed 5, speedAcc 20
				// over 0.1 s gives 4, raised to 5.
				if(newMagnitude < minSpeed)
				{
					newMagnitude = minSpeed;
				}
				playerBody.velocity = playerBody.velocity.normalized * newMagnitude;
			}
			if (playerBody.angularVelocity != 0f)
			{
				float angularChange = angularSpeedAcc * Time.deltaTime;
				// Snaps to zero when within one step and otherwise subtracts toward zero by sign,
				// so the spin never overshoots into the other direction.
				if (Mathf.Abs(playerBody.angularVelocity) <= angularChange)
				{
					playerBody.angularVelocity = 0f;
				}
				else
				{
					playerBody.angularVelocity -= angularChange * Mathf.Sign(playerBody.angularVelocity);
				}
			}
		}
	}

	public ParticleSystem p1, p2;

	private void endLevel(GameObject collidingObject)
	{
		levelEnded = true;

		PlayerMovement player = collidingObject.transform.root.GetComponentInChildren<PlayerMovement>();
		playerBody = player.GetComponent<Rigidbody2D>();
		playerBody.velocity *= initialSpeedMult;
		playerBody.angularDrag *= initialSpeedMult;

		Camera.main.GetComponentInChildren<CameraZoom>().enabled = false;
		player.playerAnimation.enabled = false;
		PlayerGravityRotate rotate = player.playerAnimation.transform.parent.parent.GetComponent<PlayerGravityRotate>();
		// Sets the goal angle to infinity in the direction the rotation was already heading,
		// positive when goal and angle are equal.
		rotate.goalAngle = float.PositiveInfinity * Mathf.Sign(rotate.goalAngle - rotate.angle);
		player.enabled = false;

		playerBody.velocity += (Vector2)(transform.position - playerBody.transform.position).normalized * 5;
		calculateScore(player);
		ParticleSystem.EmissionModule em = p1.emission;
		em.rateOverTime = 0;
		em = p2.emission;
		em.rateOverTime = 0;
	}

	public void calculateScore(PlayerMovement player)
	{
		PlayerTimer timer = player.GetComponent<PlayerTimer>();
		timer.endLevel();
		timer.displayEndText();
	}
}
