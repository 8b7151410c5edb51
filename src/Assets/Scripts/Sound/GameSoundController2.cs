/*
 * Second sound hub for win and fail, hits, radio, menu music, footsteps and praise sounds, each on
 * its own AudioSource. Start sets a static instance for other scripts. Update pauses the menu
 * music during gameplay and schedules radio chatter, first 5 s after gameplay is seen and then
 * about every 15 s. Outside gameplay it starts the menu music when sound is on and stops it when
 * sound is off.
 */
using UnityEngine;

public class GameSoundController2 : MonoBehaviour {
	public AudioClip fail;
	private AudioSource commonAudio;
	public AudioClip win;
	
	public AudioClip[] hit;
	private AudioSource hitAudio;
	
	public AudioClip[] radio;
	private AudioSource radioAudio;
	
	/// <summary>
	/// Zero means radio timing has not started yet; both Update and PlayRadio stamp this with
	/// Time.time.
	/// </summary>
	private float PlayRadioTime;
	
	public AudioClip menuSound;
	private AudioSource menuSoundAudio;
	
	public AudioClip[]  footStepClips;
    private AudioSource footStepAudio;
    private float footStepVolume = 1f;
	private int index;
	private int st = 1;
	
	public AudioClip[] nices;
	public AudioSource niceAudio;
    
	public static GameSoundController2 gameSoundController2Script;
	// Use this for initialization
	void Start () {
		gameSoundController2Script = this;
		commonAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		commonAudio.loop = false;
		commonAudio.playOnAwake = false;
		commonAudio.clip = win;
		commonAudio.volume = 1f;
		commonAudio.rolloffMode = AudioRolloffMode.Linear;
		
		
		hitAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		hitAudio.loop = false;
		hitAudio.playOnAwake = false;
		// Start reads element 0 of hit, radio, footStepClips and nices, so each array needs at
		// least one clip or Start throws.
		hitAudio.clip = hit[0];
		hitAudio.volume = 1f;
		hitAudio.rolloffMode = AudioRolloffMode.Linear;
		
		radioAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		radioAudio.loop = false;
		radioAudio.playOnAwake = false;
		radioAudio.clip = radio[0];
		radioAudio.volume = 1f;
		radioAudio.rolloffMode = AudioRolloffMode.Linear;
		
		menuSoundAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		menuSoundAudio.loop = true;
		menuSoundAudio.playOnAwake = false;
		menuSoundAudio.clip = menuSound;
		menuSoundAudio.volume = 1f;
		menuSoundAudio.rolloffMode = AudioRolloffMode.Linear;
		
		footStepAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        footStepAudio.loop = false;
        footStepAudio.playOnAwake = false;
        footStepAudio.clip = footStepClips[0];
        footStepAudio.rolloffMode = AudioRolloffMode.Linear;
        footStepAudio.volume = footStepVolume;
		
		niceAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		niceAudio.loop = false;
		niceAudio.playOnAwake = false;
		niceAudio.clip = nices[0];
		niceAudio.volume = 1f;
		niceAudio.rolloffMode = AudioRolloffMode.Linear;
		
		
	}
	
	public void PlayFail()
	{
        if(!GameData.isSound)return;	
		commonAudio.clip = fail;
		commonAudio.Play();
	}
	
	public void PlayWin()
	{
        if(!GameData.isSound)return;	
		commonAudio.clip = win;
		commonAudio.Play();
	}
	
	public void PlayHit()
	{	
        if(!GameData.isSound)return;
		// Hits are ignored while one is still playing.
		if(hitAudio.isPlaying)return;

		hitAudio.clip = hit[Random.Range(0,hit.Length)];
		hitAudio.Play();
	}
	
	public void PlayRadio()
	{
		// The time is stamped before the sound and state checks, so the 15 s interval restarts
		// even when nothing plays.
		PlayRadioTime = Time.time;
		if(!GameData.isSound)return;
		if(GameData.gameState != GameState.GAMEPLAY)return;
		
		radioAudio.clip = radio[Random.Range(0,radio.Length)];
		radioAudio.Play();
	}

	public void PlayMenuSoundAudio()
	{       
		if(!GameData.isSound)return;
	
		menuSoundAudio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		if(GameData.gameState == GameState.GAMEPLAY)
		{
			if(menuSoundAudio.isPlaying)
			{
				menuSoundAudio.Pause();
			}
			if(PlayRadioTime == 0)
			{
				// Example: gameplay is first seen at t=10, which stamps 10. The Invoke plays radio
				// at 15 and restamps. Update then plays it at 30, 45 and so on.
				Invoke("PlayRadio",5);
				PlayRadioTime = Time.time;
			}
			else
			{
				if(Time.time - PlayRadioTime >= 15)
				{
					PlayRadio();
				}
			}

		}
		else
		{
			// Once the menu music is playing this branch does nothing. Turning sound off stops it,
			// and turning sound back on starts it from the beginning on the next frame.
			if(!menuSoundAudio.isPlaying && GameData.isSound)
			{	
				menuSoundAudio.Play();
			}
			else if(!GameData.isSound)
			{
				menuSoundAudio.Stop();
			}
		}
	}
	
	public void footStep ()
	{
        if(!GameData.isSound)return;
        
        // A new step starts only after the previous clip ends, so calling this every frame paces
        // the steps by clip length.
        if(!footStepAudio.isPlaying)
        {
            footStepAudio.clip = footStepClips[index];
            footStepAudio.Play();
            
            // The index moves back and forth, 0,1,2,3,2,1,0,1 and so on, so footStepClips needs at
            // least four clips.
            if(index >=3) st = -1;
            else if(index <= 0)st = 1;
            index += st;
            
        }
	}
	
	public void PlayNiceSound()
	{
		if(!GameData.isSound)return;
		niceAudio.clip = nices[Random.Range(0,nices.Length)];                   
		niceAudio.Play();
	}
}
