/*
 * Spawns zombie waves and raises the shared level. Once rtime passes 90, z_init creates a wave and
 * resets rtime to 0, so waves come every 90 seconds, or 5 seconds after t_zombie falls to zero or
 * below, since rtime then restarts at 85. Each wave adds its count to t_zombie and places zombies
 * from three prefab arrays at get_pos spots, each with a random clip and facing the player.
 */
using UnityEngine;

[System.Serializable]
public class zombie_init : MonoBehaviour {

	public GameObject[] female_pref, male_pref, fat_pref;
	public GameObject FatZombie, female_z, male_z;
	public float rtime, z_rtime;
	public int ZombieCount;
	static public int level;
	public GameObject player;
	public Vector3 z_pos;
	public int rand_pref;
	public bool z_start, z_start1;
	static public int t_zombie;
	public Camera maincam;

	public AudioClip z_sound;
	public AudioClip[] zombie_sound;

	public int zom_sound;

	public attack z_anim;
	
	public GameObject FatZombieInstance, zom_female, zom_male;
	public bool level_check;

	public bool tut_init;
	public GameObject TutorialZombieOne, TutorialZombieTwo;

	void  Start (){
		level = 1;
		t_zombie = 0;
		// Starting at 85 makes the first wave appear 5 seconds after start.
		rtime =85;
		z_start = false;
		z_start1 = false;
		
		maincam= GameObject.Find("/player/Main Camera").GetComponent<Camera>();
		level_check = false;
		tut_init = true;

	}
	

	void  Update (){
		rtime += Time.deltaTime;
		if(rtime > 90 && z_start == false)
		{
			z_start = true;
			rtime = 0;
			z_init();
		}
			
		if(t_zombie <= 0 && z_start1)
		{
			z_start1 = false;
			t_zombie = 0;
			rtime = 85;
		}
			
	}
	
	void z_init (){
		// Counts exclude the maximum: levels 1-5 give 2 to 4 zombies, 6-10 give 5 or 6, 11-15 give
		// 7 or 8, and above 30 give 15 to 19.
		if(level >= 1 && level <= 5)
			ZombieCount = Random.Range(2,5);

		else if (level > 5 && level <= 10)
			ZombieCount = Random.Range(5,7);
		
		else if (level >= 10 && level <= 15)
			ZombieCount = Random.Range(7,9);
		
		else if (level > 15 && level <= 20)
			ZombieCount = Random.Range(9,11);
		
		else if (level > 20 && level <= 25)
			ZombieCount = Random.Range(11,13);

		else if (level > 25 && level <= 30)
			ZombieCount = Random.Range(13,15);
		
		else ZombieCount = Random.Range(15,20);
		
		
		t_zombie += ZombieCount; 
		
	
			if(level != 1)
				{
				// Adds 5% of current health, truncated, so 110 becomes 115; the wave at level 1
				// gets no bonus.
				int n_health_incre = (int)(0.05f * HudDisplay.p_health_int);
				HudDisplay.p_health_int = HudDisplay.p_health_int + n_health_incre;
						}

		
		for(int i=0; i<ZombieCount; i++)
   		{
   			// Each kind is equally likely; fat_pref needs 3 entries, female_pref 5, male_pref 4
   			// and zombie_sound 9, and each prefab needs an AudioSource.
   			int r = Random.Range(0,3);
   			
   			if (r == 0)
   			{
		   			rand_pref = Random.Range(0,3);
		   			FatZombie = fat_pref[rand_pref];
			   		// get_pos writes the shared z_pos field, which the next line reads.
			   		get_pos();
	   				FatZombieInstance = Instantiate(FatZombie, z_pos, Quaternion.identity) as GameObject;
			   		
			   		zom_sound = Random.Range(0,9);
					z_sound = zombie_sound[zom_sound];
					
					FatZombieInstance.GetComponent<AudioSource>().clip = z_sound;
					FatZombieInstance.GetComponent<AudioSource>().Play();
			   		
			   		FatZombieInstance.transform.LookAt(player.transform.position);
		   	}
	   		
	   		if (r == 1)
   			{
		   			rand_pref = Random.Range(0,5);
		   			female_z = female_pref[rand_pref];
		   			get_pos();
			   		zom_female = Instantiate(female_z, z_pos, Quaternion.identity) as GameObject;
			   		
			   		zom_sound = Random.Range(0,9);
					z_sound = zombie_sound[zom_sound];
					
					zom_female.GetComponent<AudioSource>().clip = z_sound;
					zom_female.GetComponent<AudioSource>().Play();
			   		
			   		zom_female.transform.LookAt(player.transform.position);
			   	}
			   	
			   	if (r == 2)
   			{
		   			rand_pref = Random.Range(0,4);
		   			male_z = male_pref[rand_pref];
		   			get_pos();
			   		zom_male = Instantiate(male_z, z_pos, Quaternion.identity) as GameObject;
			   		
			   		zom_sound = Random.Range(0,9);
					z_sound = zombie_sound[zom_sound];
					
					zom_male.GetComponent<AudioSource>().clip = z_sound;
					zom_male.GetComponent<AudioSource>().Play();
			   		
			   		zom_male.transform.LookAt(player.transform.position);
			   	}
		}
		
		rtime = 0;
		z_start = false;
		z_start1 = true;
		// Toggling makes level rise on odd waves: starting at 1, the first wave raises it to 2,
		// the second keeps 2, the third makes 3.
		level_check = !level_check;
		if(level_check)
			level++;
		
	}
	
	/// <summary>
	/// Picks one of four strips at y 194.5, ints with the maximum excluded: x 87-89 or 52-54 with z
	/// 122-136, or x 63-80 with z 142-143 or 112-114.
	/// </summary>
	void get_pos (){
		int r1=  Random.Range(0,4);
		
		if (r1 == 0)
		{
			z_pos.x = Random.Range(87 , 90);
			z_pos.y = 194.5f;
			z_pos.z = Random.Range(122 , 137);
		}
		
		if (r1 == 1)
		{
			z_pos.x = Random.Range(52 , 55);
			z_pos.y = 194.5f;
			z_pos.z = Random.Range(122 , 137);
		}
		
		if(r1 == 2)
		{
			z_pos.x = Random.Range(63 , 81);
			z_pos.y = 194.5f;
			z_pos.z = Random.Range(142 , 144);
		}
		
		if(r1 == 3)
		{
			z_pos.x = Random.Range(63 , 81);
			z_pos.y = 194.5f;
			z_pos.z = Random.Range(112 , 115);
		}
		
	}
}
