/*
 * Leans the parent transform toward the arrow key being held, mirrors the sprite to face that way,
 * and sets the Push or Float animator trigger. When the body spins in the lean direction fast
 * enough, the lean grows from the min toward the max angle with angular speed. The parent's z
 * rotation moves toward the goal at leanSpeed degrees per second.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
	public float minLeanAngle, maxLeanAngle;
	public float minLeanVelocity, maxLeanVelocity;
	public float leanSpeed;
	public Rigidbody2D playerBody;
	public PlayerMovement playerMovement;
	public Animator playerSpriteAnimator;

	float initialScale;
	// Use this for initialization
	void Start()
	{
		initialScale = transform.localScale.x;
	}

	void LateUpdate()
	{
		float goalAngle = 0;
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			playerSpriteAnimator.SetTrigger("Push");
			goalAngle = minLeanAngle;
			transform.localScale = new Vector3(-1, 1, 1) * initialScale;
		}
		else if (Input.GetKey(KeyCode.RightArrow))
		{
			playerSpriteAnimator.SetTrigger("Push");
			goalAngle = -minLeanAngle;
			transform.localScale = new Vector3(1, 1, 1) * initialScale;
		}
		else
		{
			playerSpriteAnimator.SetTrigger("Float");
		}
		float angularVelocity = Mathf.Abs(playerBody.angularVelocity);
		// Only a held key whose lean matches the spin direction, at or above minLeanVelocity,
		// scales the lean up with spin speed.
		if (Mathf.Sign(goalAngle) == Mathf.Sign(playerBody.angularVelocity) && angularVelocity >= minLeanVelocity && goalAngle != 0)
		{
			goalAngle = Mathf.Lerp(minLeanAngle, maxLeanAngle, (angularVelocity - minLeanVelocity) / (maxLeanVelocity - minLeanVelocity)) * Mathf.Sign(goalAngle);
		}
		Transform target = transform.parent;
		// Euler z values above 180 are shifted down by 360 so they compare correctly with negative
		// lean goals; e.g. 350 becomes -10.
		float angle = MathHelper.trueMod(target.localEulerAngles.z, 360);
		if (angle > 180)
			angle -= 360;
		if(angle != goalAngle)
		{
			float rotateAmount = leanSpeed * Time.deltaTime;
			if (Mathf.Abs(goalAngle - angle) <= rotateAmount)
				angle = goalAngle;
			else if (angle < goalAngle)
				angle += rotateAmount;
			else
				angle -= rotateAmount;
			target.localEulerAngles = new Vector3(target.localEulerAngles.x, target.localEulerAngles.y, angle);
		}
	}
}
