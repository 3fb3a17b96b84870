/*
 * Grows a particle system's start size and emission rate steadily while SceneShifter reports a
 * shift in progress, and resets both to zero otherwise. The helpers read and write the constant
 * values through the main and emission modules.
 */
using UnityEngine;

public class ParticleFade : MonoBehaviour
{
	float initialStartSize, initialRate;

	public ParticleSystem particles;
	public float sizeIncreaseSpeed;
	public float rateIncreaseSpeed;

	// Use this for initialization
	void Start()
	{
		setRate(0);
		setStartSize(0);
		initialStartSize = getStartSize();
		initialRate = getRate();
	}

	// Update is called once per frame
	void Update()
	{
		if (SceneShifter.shifting)
		{
			setStartSize(getStartSize() + sizeIncreaseSpeed * Time.deltaTime);
			setRate(getRate() + rateIncreaseSpeed * Time.deltaTime);
		}
		else
		{
			setStartSize(0);
			setRate(0);
		}

	}

	float getStartSize()
	{
		return particles.main.startSize.constant;
	}

	void setStartSize(float size)
	{
		// Module structs write through to the particle system, so assigning to this copy is
		// enough.
		ParticleSystem.MainModule main = particles.main;
		main.startSize = size;
	}

	float getRate()
	{
		return particles.emission.rateOverTime.constant;
	}

	void setRate(float rate)
	{
		ParticleSystem.EmissionModule em = particles.emission;
		em.rateOverTime = rate;
	}
}
