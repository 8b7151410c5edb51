/*
 * Plays a gun's shot and reload sounds on one AudioSource that Awake adds. ClipSound plays
 * clip-out at once, clip-in 1 s later, then bolt pull 0.6 s after that, 1.6 s in all.
 */
using UnityEngine;

public class Mp5SoundController : MonoBehaviour {

	public  AudioClip Shoot;
       
    private AudioSource mp5Audio;
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;
    
	
	// Use this for initialization
	void Awake () {
        mp5Audio = gameObject.AddComponent("AudioSource") as AudioSource;
		mp5Audio.loop = false;
		mp5Audio.playOnAwake = false;
		mp5Audio.clip = Shoot;
		mp5Audio.volume = 1;
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	public void ShootSound ()
	{	
        if(!GameData.isSound)return;
		mp5Audio.clip = Shoot;
		mp5Audio.Play();
		
	}
	
    public void ClipSound()
    {		
        if(!GameData.isSound)return;
		mp5Audio.clip = clipout;
		mp5Audio.Play();
		// Each step checks the sound setting before it plays, so turning sound off mid-reload ends
		// the chain at the next step.
		Invoke("ClipInSound",1f);
    }
	
  	public void ClipInSound()
    {
        if(!GameData.isSound)return;	
		mp5Audio.clip = clipin;
		mp5Audio.Play();
        Invoke("BoltpullSound",0.6f);  
    }	
	
	public  void BoltpullSound()
	{
        if(!GameData.isSound)return;		
		mp5Audio.clip = boltpull;
		mp5Audio.Play();
	}
}
