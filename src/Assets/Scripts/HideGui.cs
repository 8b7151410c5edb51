using UnityEngine;

public class HideGui : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.active)
		{
			gameObject.SetActiveRecursively(false);	
		}
	}
}
