/*
 * On its first collision, spawns bombBz, damages every Gangsters- and Medical-tagged object within
 * 5 units, pushes nearby gangsters away on a new rigidbody, then destroys itself.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	public GameObject bombBz;

	private bool bDestroyed;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision){
		if(!bDestroyed){
		
			Instantiate(bombBz,transform.position,Quaternion.identity);
			
			bDestroyed=true;
			
			GameObject[] gangsters=GameObject.FindGameObjectsWithTag("Gangsters");
			
			GameObject[] medicals=GameObject.FindGameObjectsWithTag("Medical");
			
			foreach(GameObject g in gangsters){
				float d=Vector3.Distance(g.transform.position,transform.position);
				
				if(d <= 5){
					Vector3 dir=Vector3.Normalize(g.transform.position-transform.position);
					
					// Adds an upward part equal to the larger horizontal component, so the blast
					// also throws targets up.
					if(Mathf.Abs(dir.z)>Mathf.Abs(dir.x)){
						dir.y=Mathf.Abs(dir.z);	
					}else{
						dir.y=Mathf.Abs(dir.x);	
					}
				
					g.SendMessage("ApplyDamage",false);
					
					Rigidbody rb=g.AddComponent("Rigidbody") as Rigidbody;
					
					rb.mass=10;
					
					// Force falls with distance: at d = 1 it is 5000*9*0.1 = 4500 along dir, at d
					// = 5 it is 2500.
					g.rigidbody.AddForce(dir*5000*(10-d)*0.1f);
				}
			}
			
			foreach(GameObject g in medicals){
				float d=Vector3.Distance(g.transform.position,transform.position);
				
				if(d <= 5){
					g.SendMessage("ApplyDamage");
				}
			}
		
			DestroyObject(gameObject);
		}
	}
}
