/*
 * Rotates the player to line up with its gravity direction, and adds a full 360-degree flip when a
 * jump is buffered while airborne. goalAngle is left unwrapped and gathers whole turns. When
 * gravity changes without a flip, angle is shifted by whole turns to lie within 180 degrees of the
 * goal, so the turn takes the short way. Flips rotate faster by flipSpeedMult, and every turn
 * slows down within 90 degrees of the goal.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerGravityRotate : MonoBehaviour
{
	public float rotateSpeed;
	public float flipSpeedMult;
	public float minFlipSpeed;
	public PlayerMovement playerMovement;

	public float angle, goalAngle;

	bool flipping;
	public Text debugText;

	// Use this for initialization
	void Start()
	{
		angle = goalAngle = 0;
	}

	// Update is called once per frame
	void Update()
	{
		float gravityAngle = MathHelper.trueMod(MathHelper.getAngle(playerMovement.gravity) + 90, 360);
		if (!MathHelper.Approximately(MathHelper.getAngleDifference(goalAngle, gravityAngle), 0, 0.2f))
		{
			float newFlip = getFlipDegrees(MathHelper.getAngleDifference(goalAngle, gravityAngle));
			goalAngle += MathHelper.getAngleDifference(goalAngle, gravityAngle) + newFlip;
			if (newFlip == 0)
			{
				flipping = false;
				while(angle < goalAngle - 180)
				{
					angle += 360;
				}
				while(angle > goalAngle + 180)
				{
					angle -= 360;
				}
			}
			else
			{
				if(newFlip > 0)
				{
					goalAngle -= 360;
					angle -= 360;
				}
				flipping = true;
			}
		}
		else if (playerMovement.jumpBuffer > 0 && !flipping)
		{
			flipping = true;
			goalAngle += getFlipDegrees(0);
		}
		if (angle != goalAngle)
		{
			float rotateAmount = rotateSpeed * Time.deltaTime * (!flipping ? 1 : flipSpeedMult);
			float minAngle = 90;
			if (Mathf.Abs(goalAngle - angle) < minAngle) {
				// Eases out near the goal; e.g. with 45 degrees left, the step is scaled by 0.5 to
				// the power 0.85, about 0.55.
				rotateAmount *= Mathf.Pow(Mathf.Abs(goalAngle - angle)/ minAngle, 0.85f);
			}
			if (Mathf.Abs(goalAngle - angle) <= rotateAmount)
			{
				angle = goalAngle;
				flipping = false;
			}
			else if (angle < goalAngle)
				angle += rotateAmount;
			else
				angle -= rotateAmount;
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, angle);
		}
	}

	private float getFlipDegrees(float angleDiff)
	{
		if(playerMovement.isGrounded() || playerMovement.jumpBuffer <= 0)
		{
			return 0;
		}
		if (Mathf.Abs(angleDiff) == 0)
		{
			// With no gravity change to follow, the flip direction is chosen at random.
			return Random.Range(0, 2) != 0 ? 360 : -360;
		}
		else if (Mathf.Abs(angleDiff) <= 180)
		{
			return angleDiff > 0 ? -360 : 360;
		}
		return 0;
	}
}
