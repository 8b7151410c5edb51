/*
 * Destroys its own game object once duration seconds have passed since Start.
 */
using UnityEngine;

public class DestroyEffect : MonoBehaviour {
	private float startTime;
	
	public float duration;
	
	void Start () {
		startTime=Time.time;
	}
	
	void Update () {
		if(Time.time-startTime>duration){
			Destroy(gameObject);
		}
	}
}
