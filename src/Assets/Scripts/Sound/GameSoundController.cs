/*
 * Central sound hub. Awake sets a static instance that other scripts use to read its clip arrays
 * and call its play methods. Awake also adds four AudioSources: a shared one for button and item
 * sounds, one for the death sound, one for dry fire and one for looping ambient clips. Update
 * keeps the ambient source playing only during gameplay with sound on, and picks a new random clip
 * each time the last one ends.
 */
using UnityEngine;

public class GameSoundController : MonoBehaviour {
	public AudioSource dieAudio;
	public static GameSoundController gameSoundControllerScript;
    public AudioClip button;
    private AudioSource commonAudio;
    public AudioClip dryFireClip;
    private AudioSource dryFireAudio;
	public AudioClip[] dieClips;
	public AudioClip[] Shoot;
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;
    public AudioClip drinkMedkit;
    public AudioClip moneyTake;
    public AudioClip switchShot;
    
    public AudioClip[] zombieAttack;
    public AudioClip[] zombieJS;
    public AudioClip[] zombieDie;
    public AudioClip[] zombieHited;
    
    public AudioClip[] hjs;
    private AudioSource hjAudio;

	private float buttonVolume = 1f;
	private float dryFireVolume = 1f;
	
	// Use this for initialization
	void Awake () {
		// The last instance to run Awake is the one stored here. GangsterSoundControllerNew reads
		// it in Start, so this must be set first.
		gameSoundControllerScript = this;
				
        commonAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		commonAudio.loop = false;
		commonAudio.playOnAwake = false;
		commonAudio.clip = button;
		commonAudio.volume = buttonVolume;
		commonAudio.rolloffMode = AudioRolloffMode.Linear;
		
		dieAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		dieAudio.loop = false;
		dieAudio.playOnAwake = false;
		dieAudio.clip = button;
		dieAudio.volume = buttonVolume;
		dieAudio.rolloffMode = AudioRolloffMode.Linear;
		
		dryFireAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		dryFireAudio.loop = false;
		dryFireAudio.playOnAwake = false;
		dryFireAudio.clip = dryFireClip;
		dryFireAudio.volume = dryFireVolume;
		dryFireAudio.rolloffMode = AudioRolloffMode.Linear;
		
		
		hjAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		hjAudio.loop = false;
		hjAudio.playOnAwake = false;
		hjAudio.volume = 1;
		hjAudio.rolloffMode = AudioRolloffMode.Linear;
		

	}
	
	// Update is called once per frame
	void Update () {
		
		// Outside gameplay the ambient source is silenced whatever the sound setting is, and the
		// rest of Update is skipped.
		if(GameData.gameState != GameState.GAMEPLAY)
		{
			if(hjAudio.isPlaying)	
			{
				hjAudio.Stop();
			}
			   return ;	
		}       
		
		
		
		if(GameData.isSound)
		{
			if(!hjAudio.isPlaying)
			{
				// Integer Random.Range excludes the max, so any index from 0 to Length-1 can be
				// picked. An empty hjs array yields index 0 and throws here.
				hjAudio.clip = hjs[Random.Range(0,hjs.Length)];
				hjAudio.Play();
				
			}
		}
		else
		{
			if(hjAudio.isPlaying)
			{
				hjAudio.Stop();
			}
		}
		
		
	}
	
	public void buttonClick()
	{
        if(!GameData.isSound)return;
		commonAudio.clip = button;
		// The button, medkit, money and switch sounds all share commonAudio, so a new one cuts off
		// any of them that is still playing.
		commonAudio.Play();
	}
	
	public void DrinkMedkitSound()
	{
        if(!GameData.isSound)return;	
		commonAudio.clip = drinkMedkit;
		commonAudio.Play();
	}
	
    public void MoneyTakeSound()
    {
        if(!GameData.isSound)return;	
		commonAudio.clip = moneyTake;
		commonAudio.Play();
    }
	
    public void SwitchShotSound()
    {
        if(!GameData.isSound)return;	
		commonAudio.clip = switchShot;
		commonAudio.Play();
    }

    public void dryFire()
    {
        if(!GameData.isSound)return;	
		// The click is skipped while one is already playing, so rapid trigger pulls on empty do
		// not restart it.
		if(!dryFireAudio.isPlaying)
		{
			dryFireAudio.Play();
		}
    }
	
	public void PlayGDie()
	{
        if(!GameData.isSound)return;
		// Only one death sound plays at a time; calls made while it is playing are dropped, not
		// queued.
		if(dieAudio.isPlaying)return;
		dieAudio.clip = dieClips[Random.Range(0,dieClips.Length)];
		dieAudio.Play();
        Debug.Log("PlayGDie");
	}
}
