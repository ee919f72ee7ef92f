/*
 * Flies a projectile at 30 units per second toward the point 100 units ahead of the screen centre,
 * re-aiming each frame; on touching a zombie-tagged collider it plays poof_sound through the
 * player camera and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class laser : MonoBehaviour {

	public AudioClip poof_sound;
	public Camera maincam;

	void  Start (){
		maincam= GameObject.Find("/player/Main Camera").GetComponent<Camera>();
	}
	
	void  Update (){
		transform.LookAt(Camera.main.ViewportToWorldPoint( new Vector3(0.5f, 0.5f, 100)));
		transform.position = transform.position + transform.forward*Time.deltaTime*30;

		Destroy(gameObject,10);
	
	}
		
	void OnTriggerEnter ( Collider other  ){
		
		if(other.tag == "zombie"){
				
			maincam.GetComponent<AudioSource>().PlayOneShot(poof_sound);
				
			Destroy (gameObject);
		}
		
	
	}
}
