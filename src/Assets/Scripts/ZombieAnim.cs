/*
 * Plays animation clips by name with cross-fades, looping every clip except those whose names
 * start with "death", which play once.
 */
using UnityEngine;

public class ZombieAnim : MonoBehaviour {
	private string preAimName;
	
	private bool bTest;
	
	private AnimationState shoot;
	
	void Start () {
		animation.Stop();
		
		animation.wrapMode = WrapMode.Loop;
	}
	
	
	void Update () {
		// For looping clips, repeats the cross-fade each frame until the animation reports it is
		// playing.
		if(bTest){
		 	if(!animation.isPlaying){
		  		animation.CrossFade(preAimName);
		  	}else{
		  		bTest=false;
		  	}
		}
	}
	
	public void playAnimByName(string animName){
		preAimName=animName;
		
		if(animName.StartsWith("death")){
			animation[animName].wrapMode=WrapMode.Once;
			
			animation.CrossFade(animName);
			
			bTest=false;
		}else{
			animation.wrapMode=WrapMode.Loop;
		  	animation.CrossFade(animName);
		  	bTest=true;
		}
	}
}
