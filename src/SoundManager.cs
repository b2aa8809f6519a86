/*
 * Central audio player reached through the static Instance set in Awake, with every play method
 * gated on the "Sound" PlayerPrefs value being 1. One-shot voices (game start, overtake, near
 * miss, accident, crash) share currentAudio, so overtake and near-miss clips are skipped while
 * another voice plays, and the accident sound cuts it off. Engine and fuel warning loops use their
 * own sources, started and stopped independently.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	
	private static SoundManager instance;
	
	public AudioSource accidentSound;
	public AudioSource[] crashedSounds;
	public AudioSource carEngineHigh;
	public AudioSource carEngineLow;
	public AudioSource carSelf;
	public AudioSource gameSceneBg;
	public AudioSource fuelWarning;
	public AudioSource fuelCollect;
	public AudioSource[] gameStartSounds;
	public AudioSource[] justSavedSounds;
	public AudioSource[] overTakeSounds;
	public AudioSource[] PowerUpSounds;
	public AudioSource ScoreSound;
	
	/// <summary>
	/// Set to carSelf in Start; the overtake, near-miss and accident methods read isPlaying without
	/// a null check, so they rely on Start having run.
	/// </summary>
	private AudioSource currentAudio;
	
	/// <summary>
	/// Both start at 0, so index 0 counts as the previous pick on the first call.
	/// </summary>
	private int lastSoundTakeOver;
	private int lastSoundJustSaved;
	
	
	// Use this for initialization
	void Start () {
		currentAudio = carSelf;
	}
	
	public static SoundManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		// The last instance to wake wins; Instance stays null until one has.
		instance = this;
	}
	
	public void PlayScoreSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			ScoreSound.Play();
		}
	}
	
	public void PlayShieldSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			PowerUpSounds[0].Play();
		}
		
	}
	
	public void PlayInvisibleSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			PowerUpSounds[1].Play();
		}
	}
	
	public void PlayFuelCollectSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			fuelCollect.Play();
		}
	}
	
	public void PlayGameSceneBackSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			gameSceneBg.Play();
		}
	}
	
	public void PlayGameStartSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			if(currentAudio && currentAudio.isPlaying)
			{
				currentAudio.Stop();
			}
			
			currentAudio = gameStartSounds[Random.Range(0, gameStartSounds.Length)];
			currentAudio.Play();
		}
	}
	
	public void PlayOverTakeSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1 && !GameManager.Instance.IsInvisiblePower && !GameManager.Instance.IsShieldPower && !currentAudio.isPlaying)
		{
			// Values run 0 to 3, so only 1 or 3 play a clip and about half the calls stay silent.
			int random = Random.Range(0,4);
			
			if(random == 1 || random == 3)
			{
				
				int rand = Random.Range(0,overTakeSounds.Length);
				print("OverTake Sound");
				// Avoids repeating the last clip by stepping to a neighbour. Example with four
				// clips: a repeat of 0 or 1 moves up, of 2 moves to 1, of 3 moves to 2. Needs at
				// least two clips, since a lone clip steps to index -1.
				if(lastSoundTakeOver == rand)
				{
					if(rand < overTakeSounds.Length - 2)
					{
						rand++;
					}
					else
					{
						rand--;
					}
				}
			
				currentAudio = overTakeSounds[rand];
				currentAudio.Play();
				
				lastSoundTakeOver = rand;
			}
			
		}
	}
	
	public void PlayJustSavedSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1 && !GameManager.Instance.IsInvisiblePower && !GameManager.Instance.IsShieldPower && !currentAudio.isPlaying)
		{
			int rand = Random.Range(0, justSavedSounds.Length);
			
			if(lastSoundJustSaved == rand)
			{
				if(rand < justSavedSounds.Length - 2)
				{
					rand++;
				}
				else
				{
					rand--;
				}
			}
			
			currentAudio = justSavedSounds[rand];
			currentAudio.Play();
			
			lastSoundJustSaved = rand;
		}
	}
	
	public void PlayAccidentSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1 && !GameManager.Instance.IsInvisiblePower && !GameManager.Instance.IsShieldPower)
		{

			if(currentAudio.isPlaying)
			{
				currentAudio.Stop();
			}

			currentAudio = accidentSound;
			currentAudio.Play();
			// CrashSound rechecks the same gates, then after one second replaces currentAudio with
			// a random crash clip.
			StartCoroutine(CrashSound());
		}
	}
	
	IEnumerator CrashSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1 && !GameManager.Instance.IsInvisiblePower && !GameManager.Instance.IsShieldPower)
		{
			yield return new WaitForSeconds(1.0f);
			
			currentAudio = crashedSounds[Random.Range(0, crashedSounds.Length)];
			currentAudio.Play();
			
			StopCoroutine("CrashSound");
		}
		
	}
	
	public void PlayCarEngineHighSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1 && !carEngineHigh.isPlaying)
		{
			carEngineHigh.Play();
		}
	}
	
	public void StopCarEngineHighSound()
	{
		// Stop methods are gated on the sound setting too; stopAll is not, so it silences the
		// loops even with sound turned off.
		if(PlayerPrefs.GetInt("Sound") == 1 && carEngineHigh.isPlaying)
		{
			carEngineHigh.Stop();
		}
	}
	
	public void PlayCarEngineLowSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1 && !carEngineLow.isPlaying)
		{
			carEngineLow.Play();
		}
	}
	
	public void StopCarEngineLowSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1 && carEngineLow.isPlaying)
		{
			carEngineLow.Stop();
		}
	}
	
	public void PlayFuelWarningSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1 && !fuelWarning.isPlaying)
		{
			fuelWarning.Play();
		}
	}
	
	public void StopFuelWarningSound()
	{
		if(PlayerPrefs.GetInt("Sound") == 1 && fuelWarning.isPlaying)
		{
			fuelWarning.Stop();
		}
	}
	
	//method for stop all sound
	public void stopAll()
	{
		if(carEngineHigh.isPlaying)
		{
			carEngineHigh.Stop();
		}
		
		if(carEngineLow.isPlaying)
		{
			carEngineLow.Stop();
		}
		
		if(fuelWarning.isPlaying)
		{
			fuelWarning.Stop();
		}
	}
}
