/*
 * Plays zombie sounds through the main camera: a random shout every 15–29 s, and on contact with a
 * zombie hand either a random pain cry or a hit sound, chosen 50/50.
 */
using UnityEngine;

public class hit : MonoBehaviour {

	public AudioClip pain1,pain2,pain3,PainSound,z_hit;

	public float max_x,max_z;

	public Camera maincam;
	public AudioClip[] zombie_shought;
	public AudioClip z_shought;


	public float z_time;
	public int z_reset;

	void Start () {

		maincam = GameObject.Find("/player/Main Camera").GetComponent<Camera>();



		z_reset = Random.Range(15,30);
	}
	

	void Update () {
	
 		z_time += Time.deltaTime;

		if (z_time > z_reset)
		{int rand_shought = Random.Range(0,3) ;

			// Indices 0–2 are drawn, so zombie_shought needs at least three clips.
			z_shought = zombie_shought[rand_shought];

			z_time = 0;

			// A new delay is drawn after each shout, so the interval varies.
			z_reset = Random.Range(15,30);

			maincam.GetComponent<AudioSource>().PlayOneShot(z_shought,1.0f);
		}

	}


	void OnTriggerEnter (Collider other) {     
	      
			if (other.tag == "l_hand" || other.tag == "r_hand")
			{	
				int rand = Random.Range(0,2);
				

				int rand_aw = Random.Range(0,3);
				

				if (rand_aw == 0)
					PainSound = pain1;
				else if (rand_aw == 1)
					PainSound = pain2;
				else 
					PainSound = pain3;


				if(rand == 0)
					maincam.GetComponent<AudioSource>().PlayOneShot(PainSound);
				else 
					maincam.GetComponent<AudioSource>().PlayOneShot(z_hit);

			}
				
		}

}
