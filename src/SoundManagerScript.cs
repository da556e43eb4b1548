/*
 * Holds the game's audio sources and plays each one only while isSoundOn is true, a value read
 * from saved settings in Start. Menu music and gameplay music are swapped, so starting one stops
 * the other.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour 
{
	public static SoundManagerScript instance;
	public AudioSource mainMenuMusic;
	public AudioSource ClickSound;
	public AudioSource GamePlayMusic;
	public AudioSource DevilLaugh;
	public AudioSource BossHit;
	public AudioSource arrowThrow;
	public AudioSource devilPopupSound;
	public AudioSource MissLaugh;
	public bool isSoundOn;
	// Use this for initialization
	void Start () 
	{
		instance = this;
		isSoundOn = DataManagerScript.instance.getSoundValue();
		playMainMenuSound();
	}

	void Update()
	{

	}

	public void playMainMenuSound()
	{
		if(isSoundOn)
		{
			if(GamePlayMusic.isPlaying)
			{
				GamePlayMusic.Stop();
			}
			mainMenuMusic.Play();
		}
	}

	public void playGamePlayMusic()
	{
		if(isSoundOn)
		{
			GamePlayMusic.Play();
			if(mainMenuMusic.isPlaying)
			{
				mainMenuMusic.Stop();
			}
		}
	}

	public void playClickedSound()
	{
		if(isSoundOn)
		{
			ClickSound.Play();
		}
	}

	public void playDevilLaughSound()
	{
		if(isSoundOn)
		{
			DevilLaugh.Play();
		}
	}

	public void playMissLaughSound()
	{
		if(isSoundOn)
		{
			MissLaugh.Play();
		}
	}
	public void playBossHitSound()
	{
		if(isSoundOn)
		{
			BossHit.Play();
		}
	}

	public void playArrowThrowSound()
	{
		if(isSoundOn)
		{
			arrowThrow.Play();
		}
	}

	public void setSoundValue(bool value)
	{
		// Turning sound on starts the gameplay music, not the menu track. Turning it off stops
		// both music tracks but leaves any sound effect already playing.
		if(value)
		{
			isSoundOn = true;
			playGamePlayMusic();
		}
		else
		{
			isSoundOn = false;
			stopPlyingSound();
		}
	}

	/// <summary>
	/// Stops only the two music sources and leaves isSoundOn unchanged.
	/// </summary>
	public void stopPlyingSound()
	{
		if(mainMenuMusic.isPlaying)
		{
			mainMenuMusic.Stop();
		}
		if(GamePlayMusic.isPlaying)
		{
			GamePlayMusic.Stop();
		}
	}

	public void playDevilPopupSound()
	{
		if(isSoundOn)
		{
			devilPopupSound.Play();
		}
	}
}
