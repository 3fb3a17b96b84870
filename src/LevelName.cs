/*
 * Shows the stage number and scene name when a new build index is loaded, keeps them fully opaque
 * for fadeStartTime seconds, then fades both texts out together at fadeSpeed per second. The first
 * instance registers itself as the static instance, and reset is public so it can be run for later
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelName : MonoBehaviour
{
	public float fadeStartTime, fadeSpeed;

	public TextMesh numberText, nameText;

	public static LevelName instance;

	float fadeTimer;
	int lastStageLoaded = -1;

	void Start()
	{
		if (instance == null)
			instance = this;
		reset(SceneManager.GetActiveScene());
	}

	void Update()
	{
		// Alpha is read from numberText alone; setTextAlpha keeps both texts at the same value.
		if (fadeTimer <= 0)
		{
			if (getTextAlpha() > 0)
			{
				float fadeAmount = fadeSpeed * Time.deltaTime;
				if (getTextAlpha() <= fadeAmount)
					setTextAlpha(0);
				else
					setTextAlpha(getTextAlpha() - fadeAmount);
			}
		}
		else
			fadeTimer -= Time.deltaTime;
	}

	public void reset(Scene scene)
	{
		fadeTimer = 0;
		// Reloading the same build index leaves the text as it is, with the hold timer already
		// zeroed above.
		if (lastStageLoaded != scene.buildIndex)
		{
			if (scene.name.Equals("Title"))
			{
				numberText.text = "";
				nameText.text = "";
			}
			else
			{
				numberText.text = "Stage " + scene.buildIndex;
				nameText.text = scene.name;
			}
			setTextAlpha(1);
			fadeTimer = fadeStartTime;
			lastStageLoaded = scene.buildIndex;
		}
	}

	float getTextAlpha()
	{
		return numberText.color.a;
	}

	void setTextAlpha(float alpha)
	{
		Color col = numberText.color;
		col.a = alpha;
		numberText.color = col;
		col = nameText.color;
		col.a = alpha;
		nameText.color = col;
	}
}
