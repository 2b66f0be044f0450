/*
 * Estimates the pitch of the sibling AudioSource each frame from zero crossings in its latest 1024
 * output samples, treating the clip's frequency as the sample rate; PitchValue stays 0 when
 * nothing plays or the level is near silent.
 */
using UnityEngine;

public class AudioMeasure : MonoBehaviour
{
	public float PitchValue;

	const int SampleCount = 1024;
	const float SilenceRms = 0.01f;
	AudioSource audioSource;
	float[] samples = new float[SampleCount];

	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	void Update()
	{
		PitchValue = 0;
		if (!audioSource || !audioSource.isPlaying || !audioSource.clip)
			return;

		audioSource.GetOutputData(samples, 0);

		float sum = 0;
		int crossings = 0;
		for (int i = 0; i < SampleCount; i++)
		{
			sum += samples[i] * samples[i];
			if (i > 0 && (samples[i - 1] < 0) != (samples[i] < 0))
				crossings++;
		}

		// Example: 46 crossings in 1024 samples of a 44100 Hz clip give 46 × 0.5 × 44100 / 1024 ≈
		// 990.
		if (Mathf.Sqrt(sum / SampleCount) < SilenceRms)
			return;

		// A periodic sound crosses zero twice per cycle.
		PitchValue = crossings * 0.5f * audioSource.clip.frequency / SampleCount;
	}
}
