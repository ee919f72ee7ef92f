/*
 * Turns the zombie's attack state into hits: while the root attack component reports an attack,
 * the hand whose tag matches the chosen side gets its collider enabled after 0.2 s, and touching
 * the player with it cuts player health and flashes a claw overlay for half a second.
 */
using UnityEngine;
using System.Collections;

public class ClawHand : MonoBehaviour {

	public attack attack;
	public Camera maincam;
 
	public GameObject claw_obj;
	public GUITexture claw;
	public Texture claw_text;
	public float claw_W,ScreenWidth;

public bool flip;




void Start () {
  
   		// The attack component sits on the root object, so every hand of one zombie shares the
   		// same attack state.
   		attack = (attack) transform.root.gameObject.GetComponent("attack");

   		maincam = GameObject.Find("/player/Main Camera").GetComponent<Camera>();

   		claw_obj = new GameObject("Claw_Obj");

   		claw_obj.transform.parent = transform.root.transform;

		claw = claw_obj.AddComponent<GUITexture>();
		claw.texture = claw_text;



		claw.enabled = false;
		claw.transform.localScale = new Vector3(0,0,0);
		
		Vector3 pos = claw.transform.position;
		
		pos.z = 1;
		
		claw.transform.position = pos;



		ScreenWidth = Screen.width;
	
		// The overlay is a square 23% of screen width, e.g. 230 pixels on a 1000-pixel-wide
		// screen.
		claw_W = ScreenWidth * 0.23f;
		
		Rect pos1 = claw.pixelInset;
		pos1.width = claw_W;
		claw.pixelInset = pos1;
		
		Rect pos2 = claw.pixelInset;
		pos2.height = claw_W;
		claw.pixelInset = pos2;



		flip = true;
}


public	void Update () {

		if (attack.attacked)
				StartCoroutine(attack_hand ());
		else 
			GetComponent<Collider>().enabled = false;

}

	IEnumerator attack_hand (){

		yield return new WaitForSeconds(0.2f);

				if(( attack.attack_side == 1) && (this.gameObject.tag == "r_hand"))
						GetComponent<Collider>().enabled = true;
			
				if(( attack.attack_side == 2) && (this.gameObject.tag == "l_hand"))
							GetComponent<Collider>().enabled = true;
	
	}
	
	IEnumerator OnTriggerEnter(Collider other) {
		

		if (other.name == "player" && attack.die == false && HudDisplay.gameend == false)
		{	
			
			
			// Damage is 1–3% of full health, truncated by the int cast: with p_health_int 100 and
			// a roll of 0.025, 100 becomes 97.
			HudDisplay.p_health = (int)( HudDisplay.p_health - Random.Range(0.01f,0.03f) * HudDisplay.p_health_int);
			HudDisplay.p_health = Mathf.Clamp(HudDisplay.p_health,0,HudDisplay.p_health_int);


			claw.enabled = true;

				Vector3 temp;
				temp = claw.transform.position;
				temp.x = Random.Range(0.3f,0.6f);
				claw.transform.position = temp;

				temp = claw.transform.position;
				temp.y = Random.Range(0.3f,0.6f);
				claw.transform.position = temp;
			

		
			yield return new WaitForSeconds(0.5f);

 			if (claw_obj != null)
					claw.enabled = false;
		}

		
	}


}
