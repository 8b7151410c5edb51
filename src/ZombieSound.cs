/*
 * Gives each enemy its own AudioSource and plays a random clip from the shared GameSoundController
 * arrays for run, attack, hit and death cues, which arrive as SendMessage calls. clipI records
 * which cue last started (0 run, 1 attack, 2 hit) and decides which cue may cut in.
 */
using UnityEngine;


public class ZombieSound : MonoBehaviour {
	private AudioSource zombieAudio;
	
	private AudioClip[] zombieAttack;
	
	private AudioClip[] zombieJS;
	
	private AudioClip[] zombieDie;
	
	private AudioClip[] zombieHited;
	
	private int clipI=-1;
	 
	void  Start (){
		GameSoundController GSC=GameSoundController.gameSoundControllerScript;
		
		// Linear rolloff makes the volume fade evenly with distance from the listener.
		zombieAudio=gameObject.AddComponent("AudioSource") as AudioSource;
		zombieAudio.loop=false;
		zombieAudio.playOnAwake=false;
		zombieAudio.volume=1.0f;
		zombieAudio.rolloffMode=AudioRolloffMode.Linear;
		
		zombieAttack=GSC.zombieAttack;
		
		zombieJS=GSC.zombieJS;
		zombieDie=GSC.zombieDie;
		
		zombieHited=GSC.zombieHited;
	}
	void  Update (){
	}
	
	public void  ZombieRunSound (){
		if(!GameData.isSound){
			return;
		}
		// Run sounds never interrupt; they play only when the source is silent.
		if(zombieAudio.isPlaying==false){
			clipI=0;

			zombieAudio.clip=zombieJS[Random.Range(0,zombieJS.Length)];
			
			zombieAudio.Play();
		}
	}
	
	public void  ZombieAttackSound (){
		if(!GameData.isSound){
			return;
		}
		// Attack cuts in over a run sound but not over another attack or a hit.
		if(zombieAudio.isPlaying==false||clipI==0){
			clipI=1;
			
			zombieAudio.clip=zombieAttack[Random.Range(0,zombieAttack.Length)];
			
			zombieAudio.Play();
		}
	}
	
	public void  ZombieHitSound (){
		if(!GameData.isSound){
			return;
		}
		// A hit cuts in over anything except another hit.
		if(zombieAudio.isPlaying==false||clipI!=2){
			clipI=2;
			
			zombieAudio.clip=zombieHited[Random.Range(0,zombieHited.Length)];
			
			zombieAudio.Play();
		}
	}
	
	public void  ZombieDieSound (){
		if(!GameData.isSound){
			return;
		}
		
		// Death always plays, cutting off whatever is playing.
		zombieAudio.clip=zombieDie[Random.Range(0,zombieDie.Length)];
		
		zombieAudio.Play();
	}
}
