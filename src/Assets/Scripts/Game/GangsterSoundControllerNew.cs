/*
 * Plays an enemy's gun sounds from clips shared by the GameSoundController instance rather than
 * from its own inspector fields. Start adds an AudioSource, copies the shared clips and fixes one
 * shot clip at random. M4a1ClipSound waits 0.5 s, then plays clip-out and clip-in 1.3 s later, so
 * clip-in lands 1.8 s after the call.
 */
using UnityEngine;

public class GangsterSoundControllerNew : MonoBehaviour {
	private AudioSource gAudio;
	AudioClip[] m4a1ShootClip;
    AudioClip m4a1ClipinClip;
    AudioClip m4a1ClipoutClip;
    AudioClip m4a1BoltpullClip;
	

    private float dieVolume = 1f;
    private int shootIndex;
	private int index;
	
	private int st = 1;
    private float steptime;
	// Use this for initialization
	void Start () 
	{
		// Start reads the static that GameSoundController sets in Awake, so that Awake must
		// already have run or the clip reads below throw.
		GameSoundController gsc = GameSoundController.gameSoundControllerScript;
		
		gAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gAudio.loop = false;
		gAudio.playOnAwake = false;
		gAudio.volume = 1f;
		gAudio.rolloffMode = AudioRolloffMode.Linear;
		
		
		m4a1ShootClip = gsc.Shoot;
	    m4a1ClipinClip = gsc.clipin;
	    m4a1ClipoutClip = gsc.clipout;
	    m4a1BoltpullClip = gsc.boltpull;
		
		// The random pick happens once, so this instance plays the same shot clip every time.
		// Integer Random.Range excludes the max, so with three clips the index is 0, 1 or 2.
		shootIndex = Random.Range(0,m4a1ShootClip.Length);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
    public void M4a1ShootSound ()
    {
        if(!GameData.isSound)return;
		
		gAudio.clip = m4a1ShootClip[shootIndex];
		gAudio.Play();

    }
	
    public void M4a1ClipSound()
    {
		// This method has no sound check of its own; the setting is read 0.5 s later, when
		// M4a1ClipOutSound runs.
		Invoke("M4a1ClipOutSound",0.5f);
    }

    public void M4a1ClipOutSound()
    {
        if(!GameData.isSound)return;
        
        gAudio.clip = m4a1ClipoutClip;
		gAudio.Play();
        Invoke("M4a1ClipInSound", 1.3f); 
    }
	
    public void M4a1ClipInSound()
    {
        if(!GameData.isSound)return;
        
        gAudio.clip = m4a1ClipinClip;
		gAudio.Play();
    }
}
