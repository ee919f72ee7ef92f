/*
 * Turns off this object's collider once the attack component on its root object reports die as
 * true.
 */
using UnityEngine;

[System.Serializable]
public class ZombieDeath : MonoBehaviour {

public attack attack;


	void  Start (){
	
	attack= (attack) transform.root.gameObject.GetComponent ("attack");
	
	
	}
	
	void  Update (){
	
	if(attack.die == true)
	
			{	
				transform.GetComponent<Collider>().enabled = false;
			}
	}
}
