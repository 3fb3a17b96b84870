/*
 * Turns the object 90 degrees in the set direction every time seconds after startDelay, rotating
 * toward each new goal at rotateSpeed degrees per second and snapping to it once within one step.
 */
using UnityEngine;

public class CubeShift : MonoBehaviour
{

	public float time, startDelay = 1, rotateSpeed;
	public int direction = 1;

	float rotateGoal, angle;

	// Use this for initialization
	void Start()
	{
		InvokeRepeating("startShift", startDelay, time);
	}

	void startShift()
	{
		rotateGoal += 90 * direction;
	}

	// Update is called once per frame
	void Update()
	{
		if (angle != rotateGoal)
		{
			float speedAmount = rotateSpeed * Time.deltaTime;
			if (Mathf.Abs(angle - rotateGoal) <= speedAmount)
				angle = rotateGoal;
			else
				angle += speedAmount * direction;
			transform.eulerAngles = new Vector3(0, 0, angle);
		}
	}
}
