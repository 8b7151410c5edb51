/*
 * Plays a shotgun's shot and reload sounds on one AudioSource that Awake adds. ClipSound plays
 * clip-out at once, clip-in 1.2 s later, then bolt pull 0.8 s after that, 2.0 s in all.
 */
using UnityEngine;

public class Saiga12KSoundController : MonoBehaviour {

	public  AudioClip Shoot;	
    private AudioSource gunAudio;
    public  AudioClip clipin;
    public  AudioClip clipout;
    public  AudioClip boltpull;

	// Use this for initialization
	void Awake () {
        gunAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio.loop = false;
		gunAudio.playOnAwake = false;
		gunAudio.clip = Shoot;
		gunAudio.volume = 1;
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	public void ShootSound ()
	{
        if(!GameData.isSound)return;
		gunAudio.clip = Shoot;
		gunAudio.Play();
	}
	
	public  void ClipSound()
	{
        if(!GameData.isSound)return;
		gunAudio.clip = clipout;
		gunAudio.Play();
		// Invoke finds the method by name; if sound is off when a step runs, that step returns and
		// no later step fires.
		Invoke("ClipInSound",1.2f);
	}
	public void ClipInSound()
	{
        if(!GameData.isSound)return;
		gunAudio.clip = clipin;
		gunAudio.Play();
		Invoke("BoltpullSound",0.8f);
	}
	
	public  void BoltpullSound()
	{	
        if(!GameData.isSound)return;
		gunAudio.clip = boltpull;
		gunAudio.Play();
	}

}
