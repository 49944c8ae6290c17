/*
 * Shows frames per second on the attached Text, averaged over the last five frame durations kept
 * in a ring buffer.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSText : MonoBehaviour {

    Text labelText;
    int NbOfSamples = 5;
    int samplesCounter;
    float[] samples;
    float samplesSum;

	void Start () {
        labelText = GetComponent<Text>();
        samples = new float[NbOfSamples];
	}
	
	void Update () {

        if (samplesCounter == NbOfSamples)
        {
            samplesCounter = 0;
        }

        samples[samplesCounter] = Time.deltaTime;
        samplesCounter++;
        samplesSum = 0;

        for (int i = 0; i < NbOfSamples; i++)
        {
            samplesSum += samples[i];
        }

        // Samples summing to 0.1 s give 1/(0.1/5) = 50. During the first four frames the empty
        // zero slots lower the average and inflate the rate.
        labelText.text = (1.0f / (samplesSum / NbOfSamples)).ToString("f0");
    }
}
