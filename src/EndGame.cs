/*
 * Runs the ending sequence once the player's root object enters the trigger: it hides the disable
 * object, stops player movement, ends the timer, and schedules a camera zoom-out and a scene
 * shift. After the zoom starts, the camera's max size is forced every frame; before that, R
 * reloads the current scene and cancels the pending invokes.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {

	public float zoomStartTime, text1Time, text2Time;
	public GameObject disable;

	CameraZoom zoom;
	public GameObject text1, text2;

	bool started = false, zoomStarted = false;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		// The started flag keeps the sequence from running more than once.
		if(!started && collision.transform.root.name.Contains("Player"))
		{
			
			PlayerMovement player = collision.transform.root.GetComponentInChildren<PlayerMovement>();
			if (player != null)
			{
				disable.SetActive(false);
				player.enabled = false;
				zoom = Camera.main.GetComponent<CameraZoom>();
				Invoke("zoomCam", zoomStartTime);
				started = true;
			}
			Invoke("showText1", text1Time);
			PlayerTimer timer = player.GetComponent<PlayerTimer>();
			timer.endLevel();
		}
	}

	void showText1()
	{
		SceneShifter.instance.shift(2);
	}

	void showText2()
	{
		text2.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if(zoomStarted)
		{
			zoom.maxCamSize = 1000;
		}
		else if(started && Input.GetKeyDown(KeyCode.R))
		{
			SceneShifter.instance.shift(SceneShifter.resetShiftTime, gameObject.scene.buildIndex);
			CancelInvoke();
		}
	}

	void zoomCam()
	{
		zoom.maxCamSize = 1000;
		zoom.zoomAcc /= 5;
		zoom.overrideMax = true;
		zoomStarted = true;
	}
}
