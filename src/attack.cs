/*
 * Controls one zombie: after a 2 s spawn delay it picks a random walk animation and speed, then
 * each frame walks toward the player until within 1 unit, where it turns to attack and picks a
 * random attack animation and side that its ClawHand components read. Health scales with
 * zombie_init.level; reaching zero runs a death sequence, while a laser trigger removes it at once
 * with a poof effect. Both exits add 10 to HudDisplay.score and decrement zombie_init.t_zombie.
 */
using UnityEngine;
using System.Collections;

public class attack : MonoBehaviour {


	public GameObject player;
	public GameObject arrow;
	public float speed;

	public Animator z_animator;
	public string state;
	public int init_state;
	public int cur_state;
	public int AttackChoice;
	public bool attack_flag;

	public int z_health;
	public bool die;

	public bool attacked;

	public HudDisplay hud;

	public int attack_side;

	public Camera maincam;
	public AudioClip zombie_die,zombie_die1,z_die_sound,zombie_fall;

	public GameObject poof;
	public float r_time,speed_reset;

	public  bool laser_flag,die_flag;

	public int h_add;

	public float dist;
	
	public bool tut_init;

	public GameObject tut_z1;
	void Start () {
		z_animator = (Animator) GetComponent("Animator");
		z_animator.SetFloat("init_state",8);




		   		maincam = GameObject.Find("/player/Main Camera").GetComponent<Camera>();

		// Random.Range on ints excludes the upper bound, so e.g. level 3 gives h_add 5–9 and, with
		// h_add 7, z_health 50 + 7·3 = 71.
		if (zombie_init.level >= 1 && zombie_init.level <= 5)
			h_add = Random.Range(5,10);

		else if(zombie_init.level >= 5 && zombie_init.level <= 10)
		        h_add = Random.Range(10,15);

		else if (zombie_init.level > 10 && zombie_init.level <= 25)
				h_add = Random.Range(15,20);

		else if(zombie_init.level > 25 && zombie_init.level <= 30)
		        h_add = Random.Range(20,25);

		else 
		       h_add = Random.Range(25,35);

		z_health =50 + h_add * zombie_init.level;

		speed =0;

		player = GameObject.Find("/player");
		hud = (HudDisplay) GameObject.Find("/HUD").GetComponent("HudDisplay");

		// speed is 0 until Approach finishes, so the zombie stands still for its first 2 s.
		StartCoroutine(Approach ());


		attack_flag = true;

		die = false;
		die_flag = true;

		foreach (Transform  child in transform)
				if(child.gameObject.tag == "arrow"){

						arrow = child.gameObject;
				}


		attack_side =0;

		laser_flag = true;

		tut_init = true;
}

public	void Update () {
	
	
	r_time += Time.deltaTime;

	// Every 1.5 s speed is restored from speed_reset, and a dead zombie's death animation control
	// is set again.
	if (r_time > 1.5f)
	{	speed = speed_reset;

		r_time = 0;


		if (die)
		{die_flag = false;

			z_animator.SetInteger("control",7);

		}
	}
		
		if(z_health <= 0 && !die)
	{

			die = true;

		arrow.SetActive(false);
		

			StartCoroutine(DieSequence ());	
	
	}

	dist = Vector3.Distance(player.transform.position,transform.position);

	// Within 1 unit the zombie stops moving and attacks; state goes back to init only once the
	// player is out of reach again, which lets set_attack pick a new attack.
	if (dist > 1 && !die)
	{
			
		attack_side = 0;

		transform.LookAt(player.transform.position);
		transform.Translate(Vector3.forward * Time.deltaTime*speed,Space.Self);
	
			if (state == "hit")
			{		z_animator.SetInteger("control",2);
				
				state = "init" ;
			}
				
			else if(state == "attack")
			{		z_animator.SetInteger("control",4);

				state = "init" ;
			}

				// attacked belongs to this zombie; its own ClawHands read it.
				attacked = false;
		}
	
	else if(!die)		
	{
		attacked = true;
		transform.LookAt(player.transform.position);

		attack_flag = false ;
		
		set_attack ();
	}
	

	if (HudDisplay.p_health <= 0)
		Destroy(gameObject);
}


IEnumerator Approach()
{
	int rand;

	rand = Random.Range(0,5);

	// One roll in five picks a walk state 1–6, which moves faster; otherwise 7–11.
	if (rand == 3)
		init_state = Random.Range(1,7);
	else 
		init_state = Random.Range(7,12);
		
  yield return new WaitForSeconds(2);

	z_animator.SetFloat("init_state",init_state);


	state = "init" ;


		if (init_state >= 1 && init_state <= 6)
			speed =  Random.Range(1.0f,1.2f);
		else 
			speed = Random.Range(0.7f,1);


		speed_reset = speed;


}


public void set_attack()
{
	

		// AttackChoice is 1–7; choices 1, 2, 6 and 7 use the left hand (side 2), 3–5 the right
		// (side 1).
		if (state != "attack" )
		{	AttackChoice = Random.Range(1,8);
			
			if (state == "hit")
				
				z_animator.SetInteger("control",6);

			else if (state == "init")
				z_animator.SetInteger("control",3);

			z_animator.SetFloat("attack",AttackChoice);

			state = "attack";

			    switch (AttackChoice)
			    	{					
					
			    		case  1 : case  2 : case  6  : case  7  :        
							attack_side = 2;
						 break;

						case 3 : case 4 : case 5 :
							attack_side = 1;
						 break;

						}
		}

}

	IEnumerator DieSequence()
	{
		
		GetComponent<AudioSource>().mute = true;

		int rand_die = Random.Range(0,2);

		if (rand_die == 0)
			z_die_sound = zombie_die;
		else
			z_die_sound = zombie_die1;
		
		// The clips play through the camera's AudioSource, so they keep playing after this object
		// is destroyed.
		maincam.GetComponent<AudioSource>().PlayOneShot(z_die_sound);

		HudDisplay.score += 10;
				
				
			int rand;

			rand = Random.Range(1,8);

			z_animator.SetInteger("control",7);
	
			state = "die";

			z_animator.SetFloat("die",rand);

		zombie_init.t_zombie--;
		yield return new WaitForSeconds (z_die_sound.length);

		maincam.GetComponent<AudioSource>().PlayOneShot(zombie_fall);

		yield return new WaitForSeconds (0.2f);

		// With the 0.2 s wait, the object lingers about 5.2 s after the fall sound starts.
		Destroy(gameObject,5);

	}
	
	void OnTriggerEnter (Collider other)
	{
		// laser_flag makes a laser count only once before the object is destroyed; a dying zombie
		// was counted by DieSequence.
		if (other.tag == "laser" && laser_flag && !die)
		{
			HudDisplay.score += 10;

			laser_flag = false;
			

			GameObject ef = Instantiate(poof,transform.position+new Vector3(0,0.7f,0), Quaternion.identity) as GameObject;

			
			Vector3 	relativePos;
			relativePos = player.transform.position;
			relativePos.y = ef.transform.position.y;
			ef.transform.LookAt(relativePos);
			
			zombie_init.t_zombie--; 

			Destroy(gameObject);
	
		}
	}
}
