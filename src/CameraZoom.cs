/*
 * Eases the camera's orthographic size toward a goal size set by the player's speed, so the view
 * widens as the body moves faster. The zoom step grows each frame and drops back to zero when the
 * goal is reached, so each new change starts slowly.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
	public float zoomAcc, zoomDegree;
	public float minCamSize, maxCamSize;
	public float minVelocity, maxVelocity;
	public bool overrideMax;
	public Rigidbody2D playerBody;

	Camera camera;
	float zoomSpeed;

	void Start()
	{
		camera = GetComponent<Camera>();
	}

	// Update is called once per frame
	void Update()
	{
		float bodyVelocity = playerBody.velocity.magnitude;
		// Lerp clamps its factor to 0..1, so speeds outside the velocity band give the min or max
		// size; e.g. sizes 5..15, velocities 0..20 and speed 10 give 10.
		float goalSize = Mathf.Lerp(minCamSize, maxCamSize, (bodyVelocity - minVelocity) / (maxVelocity - minVelocity));
		if (overrideMax)
			goalSize = maxCamSize;
		if (transform.position.y < -250)
			goalSize = 500;
		float speedAmount = zoomSpeed * Time.deltaTime;
		if (Mathf.Abs(camera.orthographicSize - goalSize) <= speedAmount)
		{
			camera.orthographicSize = goalSize;
			zoomSpeed = 0;
		}
		else if (camera.orthographicSize < goalSize)
			camera.orthographicSize += speedAmount;
		else
			camera.orthographicSize -= speedAmount;
		zoomSpeed += zoomAcc;
	}
}
