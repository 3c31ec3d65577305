/*
 * Samples the attached AudioSource's spectrum every _TimeInterval seconds, reduces 128 bins to
 * four bands, and passes six derived levels to delegateFunction. Each band is the absolute mean
 * natural log of its 32 bins, and the six outputs rescale and offset those band values. The same
 * returnArray is reused for every call, so a listener keeping it sees it change at the next
 * sample.
 */
using UnityEngine;

public class SpectrumAnalyzer : MonoBehaviour {

	public delegate void SpectrumAnalyzerDelegate(float[] volumeArr);
	public SpectrumAnalyzerDelegate delegateFunction;

    private float freq1SetVariance = 0;
    private float freq2SetVariance = 0;
    private float freq3SetVariance = 0;
    private float freq4SetVariance = 0;
    

	private float[] returnArray = new float[6];
	
	private float mfCount = 0;
	public float _TimeInterval = 0.5f;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The sampling frame adds no time, so the gap between samples is slightly over
		// _TimeInterval.
		if(mfCount < _TimeInterval)
		{
			mfCount += Time.deltaTime;
			return;
		}
		freq1SetVariance = 0; freq2SetVariance = 0; freq3SetVariance = 0; freq4SetVariance = 0;
		mfCount = 0;
		
		int arrLength = 128;
        float[] freq = new float[arrLength];
        this.GetComponent<AudioSource>().GetSpectrumData(freq, 0, FFTWindow.BlackmanHarris);

        // Reads freq[i - 1], so bins 0..127 are used, 32 to each band.
        for (int i = 1; i <= arrLength; ++i)
        {
            float fdata;
            fdata = Mathf.Log(freq[i - 1]);

            if (i <= arrLength / 4)
                freq1SetVariance += fdata;
            else if (i <= arrLength / 2)
                freq2SetVariance += fdata;
            else if (i <= (3 * arrLength) / 4)
                freq3SetVariance += fdata;
            else if (i <= arrLength)
                freq4SetVariance += fdata;
        }
        freq1SetVariance /= (arrLength / 4);
        freq2SetVariance /= (arrLength / 4);
        freq3SetVariance /= (arrLength / 4);
        freq4SetVariance /= (arrLength / 4);



        // Magnitudes below 1 give negative logs, so the absolute value makes quieter bands larger;
        // a zero bin gives negative infinity.
        freq1SetVariance = Mathf.Abs(freq1SetVariance);
        freq2SetVariance = Mathf.Abs(freq2SetVariance);
        freq3SetVariance = Mathf.Abs(freq3SetVariance);
        freq4SetVariance = Mathf.Abs(freq4SetVariance);
		
		returnArray[0] = freq1SetVariance/10;
		returnArray[1] = freq2SetVariance/20;
		returnArray[2] = freq3SetVariance/20;
		// For example, a band-4 value of 15 gives (15-10)/5 = 1; below 10 the result is negative.
		returnArray[3] = (freq4SetVariance - 10)/5f;
		returnArray[4] = (freq2SetVariance - 5)/10;
		returnArray[5] = (freq3SetVariance - 5)/10;
	
		if(delegateFunction != null)
		{
			delegateFunction(returnArray);
		}
	}
}
