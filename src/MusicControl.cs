using UnityEngine;

public class MusicControl : MonoBehaviour
{
	public AudioSource musicSource;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.M))
		{
			// Stop rather than pause, so the next Play restarts the track.
			if (musicSource.isPlaying)
				musicSource.Stop();
			else
				musicSource.Play();
		}
	}
}
