/*
 * Plays an AK47's sounds on one AudioSource that Awake adds to this GameObject. Each method swaps
 * the clip and restarts the source, which cuts off any sound still playing. Each method does
 * nothing while GameData.isSound is false.
 */
using UnityEngine;

public class AK47SoundController : MonoBehaviour {
	
	public AudioClip Shoot;
	private AudioSource  ak47Audio;
	
	
	public AudioClip clipin;
	public AudioClip clipout;
	
	public AudioClip boltpull;
	
	
	
	// Use this for initialization
	void Awake (){
		
		ak47Audio = gameObject.AddComponent("AudioSource") as AudioSource;
		ak47Audio.loop = false;
		ak47Audio.playOnAwake = false;
		ak47Audio.clip = Shoot;
		ak47Audio.volume = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void ShootSound (){
		
		if(!GameData.isSound)
			return;
		ak47Audio.clip = Shoot;
		ak47Audio.Play();
	}
	
	
	public void ClipSound(){
		
		if(!GameData.isSound)
			return;
		ak47Audio.clip = clipout;
		ak47Audio.Play();
		// The reload plays clipout, then clipin 1.6 s later.
		Invoke("ClipInSound",1.6f);
	}
	
	public void ClipInSound(){
		
		if(!GameData.isSound)
			return;
		
		ak47Audio.clip = clipin;
		ak47Audio.Play();
	}
	
	public void BoltpullSound(){
		
		if(!GameData.isSound)
			return;
		ak47Audio.clip = boltpull;
		ak47Audio.Play();
	}
}
