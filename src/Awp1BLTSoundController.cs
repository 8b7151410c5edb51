/*
 * Plays gun sounds on two AudioSources added in Awake. gunAudio2 keeps the Shoot clip while
 * gunAudio swaps clips, so a bolt or reload sound does not cut off a shot. Steps chain through
 * Invoke: a shot brings bolt back 0.6 s later and bolt forward 0.8 s after that. ClipSound plays
 * clipout, then clipin after 1.0 s, then the same bolt pair.
 */
using UnityEngine;

public class Awp1BLTSoundController : MonoBehaviour {
	
	public AudioClip Shoot;
	private AudioSource gunAudio;
	private AudioSource gunAudio2;
	
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpullback;
	public AudioClip boltpullforward;
	
	
	
	// Use this for initialization
	void Awake (){
		
		gunAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio.loop = false;
		gunAudio.playOnAwake = false;
		gunAudio.clip = Shoot;
		gunAudio.volume = 1;
		
		gunAudio2  = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio2.loop = false;
		gunAudio2.playOnAwake = false;
		gunAudio2.clip = Shoot;
		gunAudio2.volume = 1;
		
		gunAudio2.clip = Shoot;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void ShootSound (){
		
		if(!GameData.isSound)
			return;
		gunAudio2.Play();
		Invoke("JujiBoltpullSound",0.6f);
	}
	
	
	public void ClipSound(){
		
		if(!GameData.isSound)
			return;
		gunAudio.clip = clipout;
		gunAudio.Play();
		Invoke("ClipInSound",1.0f);
	}
	
	public void ClipInSound(){
		
		if(!GameData.isSound)
			return;
		gunAudio.clip = clipin;
		gunAudio.Play();
		Invoke("JujiBoltpullSound",0.8f);
	}
	
	public void JujiBoltpullSound(){
		
		// Each step checks GameData.isSound itself, so muting in the middle of a chain stops the
		// remaining sounds.
		if(!GameData.isSound)
			return;
		gunAudio.clip = boltpullback;
		gunAudio.Play();
		Invoke("JujiBoltpull2Sound",0.8f);
	}
	
	public void JujiBoltpull2Sound(){
		if(!GameData.isSound)
			return;
		
		gunAudio.clip = boltpullforward;
		gunAudio.Play();
	}
	
	public void BoltpullSound(){
		
	}
}
