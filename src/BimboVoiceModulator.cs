using UnityEngine;

public class BimboVoiceModulator : MonoBehaviour {

	public AudioSource source;
	public AudioClip[] bakaBites;

	public bool testBakaModulation;
	public bool allowSoundFinish;

	public float newPitch = 1.0f, lowPitch = 0.5f, highPitch = 1.1f;

	private int[] availableNumbers;
	private int max;

	// Use this for initialization
	void Start ()
	{
		availableNumbers = new int[bakaBites.Length];
		max = availableNumbers.Length-1;
		ResetMaxNumbers();
	}

	void Update ()
	{
		if(testBakaModulation)
		{
			TestBaka();
		}
	}

	private void TestBaka()
	{
		if(!source.isPlaying)
		{
			setBakaClip();
			playAudio();
		}
	}

	public void playAudio ()
	{
		randomisePitch();
		source.Play();
	}

	public bool playRandomBaka()
	{
		// When allowSoundFinish is set, a click during playback is ignored and returns false, so
		// no points are added.
		if(allowSoundFinish)
		{
			if(!source.isPlaying)
			{
				setBakaClip();
				playAudio();
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			setBakaClip();
			playAudio();
			return true;
		}
	}

	public void setBakaClip ()
	{
		int theNumber = GetNewRandomNum();

		source.clip = bakaBites[theNumber];
	}

	public void randomisePitch ()
	{
		// The float overload of Random.Range includes both ends, so pitch stays within [lowPitch,
		// highPitch].
		newPitch = Random.Range(lowPitch,highPitch);
		
		source.pitch = newPitch;
	}

	//get new random number from list
	private int GetNewRandomNum ()
	{
		//get rnd num
		int randomMaxPos = Random.Range(0,max + 1);
		
		//define temp values
		int emptyOne = 0;
		int emptyTwo = 0;
		
		//set return num
		int returnNum = availableNumbers[randomMaxPos];
		
		//set empty values
		emptyOne = availableNumbers[randomMaxPos];
		emptyTwo = availableNumbers[max];
		
		//swap the values about
		availableNumbers[randomMaxPos] = emptyTwo;
		// Example with 3 clips: draw slot 0 from [0,1,2] gives [2,1,0] and max 1; next draws come
		// only from 2 and 1.
		availableNumbers[max] = emptyOne;
		
		//knock $max down by one
		max -= 1;
		
		//THERE... NO MORE NUMBERS
		if (max < 0)
		{
			// Refills once every index has been drawn, so the next call starts a fresh cycle.
			ResetMaxNumbers();
		}
		
		return returnNum;
	}

	//reset all the numbers back to normal without their comrads in crime
	private void ResetMaxNumbers ()
	{
		for (int i = 0; i < availableNumbers.Length; i++)
		{
			availableNumbers[i] = i;
		}
		
		max = availableNumbers.Length-1;
	}


}
