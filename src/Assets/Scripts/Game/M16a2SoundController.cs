/*
 * Plays a rifle's shot and reload sounds on one AudioSource that Awake adds at ShootVolume.
 * ClipSound plays clip-out at once, clip-in 0.7 s later, then bolt pull 0.7 s after that, 1.4 s in
 * all.
 */
using UnityEngine;

public class M16a2SoundController : MonoBehaviour {

	public  AudioClip Shoot;
       
    private AudioSource m4a1Audio;
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;
    
	private float ShootVolume = 1f;
	// Use this for initialization
	void Awake () {
        m4a1Audio = gameObject.AddComponent("AudioSource") as AudioSource;
		m4a1Audio.loop = false;
		m4a1Audio.playOnAwake = false;
		m4a1Audio.clip = Shoot;
		// The volume is set only here, so changing ShootVolume later has no effect on this source.
		m4a1Audio.volume = ShootVolume;
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	public void ShootSound ()
	{	
		if(!GameData.isSound)return;
		m4a1Audio.clip = Shoot;
		m4a1Audio.Play();
		
	}
	
    public void ClipSound()
    {
        if(!GameData.isSound)return;	
		m4a1Audio.clip = clipout;
		m4a1Audio.Play();
		// Invoke finds the method by name; each step checks the sound setting before scheduling
		// the next one.
		Invoke("ClipInSound",0.7f);

    }
	
  	public void ClipInSound()
    {
        if(!GameData.isSound)return;	
		m4a1Audio.clip = clipin;
		m4a1Audio.Play();
        Invoke("BoltpullSound",0.7f);  
    }	
	
	public  void BoltpullSound()
	{
		if(!GameData.isSound)return;
		m4a1Audio.clip = boltpull;
		m4a1Audio.Play();
	}
}
