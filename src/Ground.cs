/*
 * Holds a surface's gravity settings and, for objects whose tag contains Moving, measures velocity
 * from the change in position since the last physics step.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
	public float gravityMult = 10;
	public float stickBuffer = 0.05f;

	public float gravitySpeedScaling;
	public Vector2 velocity;

	Vector2 lastPosition;

	// Use this for initialization
	void Start()
	{
		lastPosition = transform.position;
	}

	void FixedUpdate()
	{
		if(tag.Contains("Moving"))
		{
			velocity = ((Vector2)transform.position - lastPosition) / Time.fixedDeltaTime;
			lastPosition = transform.position;
		}
	}
}
