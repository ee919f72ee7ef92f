/*
 * Runs a timed weapon pickup: a countdown scaled by zombie_init.level ends by hiding every model
 * in weapons_h and weapons_ar, moving this object to a random spot and activating one model chosen
 * by level. The model spins until the player, standing inside the trigger, taps the use button, or
 * until 20 seconds pass; either one restarts the countdown. A tap passes rand and rand_w to
 * Hud.switch_weapon and damage_cal, which write HudDisplay's static gun and damage fields.
 */
using UnityEngine;

[System.Serializable]
public class spawn : MonoBehaviour {
	
	public GameObject spawn_obj;
	public GameObject bullets;
	public GameObject[] weapons_h;
	public GameObject[] weapons_ar;
	public float r_time, reset_time;
	public bool IsCycleActive; 
	public int rand_w;
	public int rand;
	public GUITexture use;
	public GUIText use_text;
	public float use_W, ScreenWidth;
	public bool use_display;
	public HudDisplay Hud;
	public bool use_flag;
	public ParticleEmitter effect;
	public bool health;
	public int rand_h;
	public Camera maincam;
	public int h_rand;
	public int RollValue, wait_time;
	public bool tut_spawn;
	
	void  Start (){
		
		maincam= GameObject.Find("/player/Main Camera").GetComponent<Camera>();
		
		IsCycleActive = true;
		
		ScreenWidth = Screen.width;
		// The button is a square 10% of screen width, offset by half its size to centre it: a 1280
		// px screen gives 128 px with insets of -64.
		use_W = ScreenWidth * 0.10f;
		
		Rect inset = use.pixelInset;
		inset.width  = use_W;
		use.pixelInset = inset;
		inset = use.pixelInset;
		inset.height = use_W;
		use.pixelInset = inset;
		
		inset = use.pixelInset;
		inset.x = -use_W/2;
		use.pixelInset = inset;
		inset = use.pixelInset;
		inset.y = -use_W/2;
		use.pixelInset = inset;
		
		use_text.fontSize = (int) (ScreenWidth * 0.025f);
		
		use_text.enabled = false;
		use.enabled = false;
		
		use_display = false;
		use_flag = true;

		effect.emit = false;
		tut_spawn = true;
	
	
	}
	
	void  Update (){
		
			if(IsCycleActive && main_menu.pause == false)
			{
				r_time += Time.deltaTime;
				// Redrawn every frame, so the cycle ends on the first frame r_time beats that
				// frame's draw: at level 3 draws run 25 to 34, ending it between 25 and 35
				// seconds.
				wait_time = get_w_time();
			    	if(r_time > wait_time)
			    	{
					r_time = 0;
					deselect_all();
					use_flag = true;
					IsCycleActive = false;
					spawn_weapon();	
				}
			} else if(main_menu.pause == false){

					Vector3 angles = spawn_obj.transform.eulerAngles;
					angles.y = spawn_obj.transform.eulerAngles.y + 40*Time.deltaTime;
					spawn_obj.transform.eulerAngles = angles;

					reset_time += Time.deltaTime;
					// Unclaimed for 20 seconds: park the trigger at the origin and restart; after
					// a wait over 30 the countdown resumes halfway with int division, so 35 gives
					// r_time 17.
					if(reset_time > 20 )
					{
						reset_time = 0;
						if(wait_time > 30)
							r_time = wait_time/2;
						h_rand = 0;
						transform.position = Vector3.zero;
						IsCycleActive = true;
					}

			} 

			if(use_display)
			{
				use.enabled = true;
				use_text.enabled = true;
				
				int i=0;
				while (i < Input.touchCount) {
					
					Touch touch = Input.GetTouch(i);
					// use_flag allows one pickup per spawn; only the next spawn sets it true
					// again.
					if(touch.phase == TouchPhase.Began && use.HitTest(touch.position) && use_flag)
					{
						use_flag = false;
						use.enabled = true;
						use_text.enabled = true;

							IsCycleActive = true;
					r_time = 0;
					reset_time =0;
						transform.position = Vector3.zero;
						effect.emit = false;
						Hud.gun_shoot = false;
						StartCoroutine(Hud.switch_weapon(rand,rand_w));
						damage_cal(rand,rand_w);
					}
					++i;
				}
			}
			else
			{
				use.enabled = false;
				use_text.enabled = false;
			}
	}
	
	void  spawn_weapon (){
		// While a type-2 gun holds over 80 bullets nothing spawns and the countdown restarts half
		// done.
		if (HudDisplay.gun_type == 2 && HudDisplay.total_bullet > 80) {
			IsCycleActive = true;
			r_time = (wait_time / 2f);
		} else {
			int x = Random.Range (65, 80);
			int z = Random.Range (122, 136);
			transform.position = new Vector3 (x, 194.5f, z);

			effect.emit = true;

			// rand picks the list, 1 for weapons_h and 2 for weapons_ar: levels 1-10 give 1 on 4
			// of 5 rolls, 11-15 on 2 of 5, 16-20 on 1 of 5, and other levels always give 2.
			if (zombie_init.level >= 1 && zombie_init.level <= 10) {
				RollValue = Random.Range (0, 5);
				if (RollValue == 0 || RollValue == 1 || RollValue == 2 || RollValue == 4)
					rand = 1;
				else
					rand = 2;	
			} else if (zombie_init.level > 10 && zombie_init.level <= 15) {
				RollValue = Random.Range (0, 5);
				if (RollValue == 1 || RollValue == 3)
					rand = 1;
				else
					rand = 2;	
			} else if (zombie_init.level > 15 && zombie_init.level <= 20) {
				RollValue = Random.Range (0, 5);
				if (RollValue == 1)
					rand = 1;
				else
					rand = 2;
			} else
				rand = 2;

			if (rand == 1) {
				// Int Random.Range excludes its maximum, so indices reach 9 and weapons_h needs
				// ten entries; level 4 yields index 4 or 5.
				if (zombie_init.level >= 1 && zombie_init.level <= 3)
					rand_w = Random.Range (1, 3);
				else if (zombie_init.level > 3 && zombie_init.level <= 5)
					rand_w = Random.Range (4, 6);
				else if (zombie_init.level > 5 && zombie_init.level <= 10)
					rand_w = Random.Range (6, 9);
				else if (zombie_init.level > 10 && zombie_init.level <= 15)
					rand_w = Random.Range (7, 10);
				else
					rand_w = 9;

				weapons_h [rand_w].SetActive (true);	
				spawn_obj = weapons_h [rand_w];

			} else if (rand == 2) {
				// Indices reach 14, so weapons_ar needs fifteen entries.
				if (zombie_init.level >= 1 && zombie_init.level <= 5)
					rand_w = Random.Range (0, 2);
				if (zombie_init.level > 5 && zombie_init.level <= 10)
					rand_w = Random.Range (2, 4); 
				else if (zombie_init.level > 10 && zombie_init.level <= 15)
					rand_w = Random.Range (4, 10); 
				else if (zombie_init.level > 15 && zombie_init.level <= 20)
					rand_w = Random.Range (5, 10); 
				else if (zombie_init.level > 20 && zombie_init.level <= 25)
					rand_w = Random.Range (9, 15); 
				else if (zombie_init.level > 25 && zombie_init.level <= 2000)
					rand_w = Random.Range (10, 15); 

				weapons_ar [rand_w].SetActive (true);	
				spawn_obj = weapons_ar [rand_w];
			}
		}
	}
	
	void deselect_all(){
		
		for(int i=0; i<weapons_h.Length; i++)
    		{
    			weapons_h[i].SetActive(false);
    		}
    		
		for(int x=0; x<weapons_ar.Length; x++)
    		{
    			weapons_ar[x].SetActive(false);
    		}	
	}
	
	void  OnTriggerEnter ( Collider other  ){
		if(other.name == "player")
			use_display = true;
	
	}
	
	void  OnTriggerExit ( Collider other  ){
		// With health true the button stays shown after the player leaves.
		if(other.name == "player" && health == false)
			use_display = false;
	
	}

	/// <summary>
	/// The loop only matches i equal to g_no, so type 1 gives head (g_no+1)*12 and body (g_no+1)*8,
	/// e.g. index 4 gives 60 and 40; type 2 uses 15 and 10; an index outside the loop's range
	/// leaves damage unchanged.
	/// </summary>
	void damage_cal (int g_type, int g_no) {
	
		HudDisplay.gun_type = g_type;
		
		if(g_type == 1){
			for (int i=0; i<10; i++){
				if(i == g_no){
					HudDisplay.damage_head = (i+1)*12;
					HudDisplay.damage_body = (i+1)*8;
				}
			}
		
			HudDisplay.gun_h_no = g_no;
		
		}
	
		if(g_type == 2){
			for (int l=0; l<15; l++){
				if(l == g_no){
					HudDisplay.damage_head = (l+1)*15;
					HudDisplay.damage_body = (l+1)*10;
				}
			}
		
			HudDisplay.gun_ar_no = g_no;
		
		}
	}

	/// <summary>
	/// Integer ranges with the maximum excluded: 25-34, 35-44, 45-54, otherwise 55-64 seconds.
	/// </summary>
	int get_w_time ()
	{
		if (zombie_init.level >= 1 && zombie_init.level <= 5)
			return (Random.Range (25, 35));
		else if (zombie_init.level > 5 && zombie_init.level <= 15)
			return (Random.Range (35, 45));
		else if (zombie_init.level > 15 && zombie_init.level <= 25)
			return (Random.Range (45, 55));
		else
			return (Random.Range (55, 65));
	}
}
