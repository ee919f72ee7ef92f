/*
 * Runs the player's heads-up display, weapons and health for a touch-controlled shooter, and
 * handles death, pause and the saved high score. Start looks up the player camera and hand rigs,
 * sizes each GUI element from the screen width, and equips the first h_gun through init_weapon,
 * which clears the other weapons and starts sellect_weapon to set capacity, sound and ammo. Each
 * Update reads touches to start the gun_fire or set_sound coroutines, refreshes the score and ammo
 * text, starts reload when the clip is empty, redraws health through set_damage, and runs the
 * death screen and health regeneration. The gun_shoot, reload_flag and sound_flag booleans act as
 * gates: the code that starts a coroutine clears its gate, and the coroutine sets it again only
 * after its waits, which is what limits fire rate and repeated taps. The public static fields let
 * other classes read or set health, score, damage and weapon choice without a reference to this
 * component.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class HudDisplay : MonoBehaviour {
	public GameObject blood;
	public GameObject player;
	public Camera maincam;
	AudioListener maincam_listener;
	public Texture p_text;
	public Texture ar_text;
	/// <summary>
	/// Rounds loaded by each reload for the current weapon, set in sellect_weapon; the handgun's
	/// ammo text shows it as the left-hand number.
	/// </summary>
	int m_size;
	[System.NonSerialized]
	public static int total_bullet;
	int cur_bullet_count;
	/// <summary>
	/// Fire gate: cleared when a shot starts and set again by gun_fire at the end of the shot, or
	/// by sellect_weapon 0.5 s after a weapon is chosen.
	/// </summary>
	public bool gun_shoot;
	public GUITexture pause;
	public GUITexture gun;
	public GUITexture shoot_area;
	public GUITexture look_pad;
	public GUITexture aim;
	public GUITexture damage;
	public GUITexture fire;
	public GUITexture health;
	public GUITexture gameover;
	public GUITexture retry;
	public GUITexture sound;
	public GUIText b_count;
	public GUIText score_text;
	public GUIText h_score_n_text;
	float SW;
	float SH;
	float pauseW;
	float aimW;
	float fireW;
	float gunW;
	float gunH;
	float retryW;
	float healthW;
	float healthH;
	float gameoverW;
	float gameoverH;
	float look_padW;
	float look_padH;
	Color but_color;
	public GameObject[] h_gun;
	public GameObject[] ar;
	public GameObject laser_bullet;
	public GameObject laser_point;
	public GameObject[] m_flash_h;
	public GameObject[] m_flash_ar ;
	public GameObject fps_h;
	public GameObject fps_ar;
	[System.NonSerialized]
	public static int gun_type;
	[System.NonSerialized]
	public static int gun_h_no;
	[System.NonSerialized]
	public static int gun_ar_no;
	Animator fps_anim_h;
	Animator fps_anim_ar;
	public Light m_light;
	/// <summary>
	/// True while a reload coroutine runs, so Update neither fires nor starts a second reload.
	/// </summary>
	bool reload_flag;
	[System.NonSerialized]
	public static int score;
	[System.NonSerialized]
	public static int p_health;
	public int p_health_chk;
	[System.NonSerialized]
	public static int p_health_int;
	[System.NonSerialized]
	public static int damage_head;
	[System.NonSerialized]
	public static int damage_body;
	public Texture damage_text;
	public Texture[] health_text;
	Quaternion b_rot;
	/// <summary>
	/// Flips on each ar shot, so the muzzle flash is shown only on every other shot.
	/// </summary>
	bool m_flag=true;
	[System.NonSerialized]
	public static bool gameend;
	[System.NonSerialized]
	public static bool ax;
	public GameObject map_cam;
	/// <summary>
	/// Extra wait in seconds before each ar shot completes, taken from the table in sellect_weapon.
	/// </summary>
	float fire_rate;
	public AudioClip f_step;
	public AudioClip p_die;
	bool f_step_flag;
	public AudioClip p_reload;
	public AudioClip p_select;
	public AudioClip p_shoot_s;
	public AudioClip[] p_shoot_sound;
	public AudioClip ar_reload;
	public AudioClip ar_select;
	public AudioClip ar_shoot_s;
	public AudioClip[] ar_shoot_sound;
	public AudioClip z_hit;
	public AudioClip zombie_hit;
	public AudioClip zombie_hit1;
	public AudioClip zombie_hit2;
	public AudioClip zombie_hit3;
	public AudioClip zombie_hit4;
	bool p_die_flag;
	bool sound_flag;
	bool pause_flag;
	/// <summary>
	/// Seconds below full health that have built up toward the next regeneration step in Update.
	/// </summary>
	float r_time;
	public GameObject hud_obj;
	public GameObject pause_items;
	public GameObject igm;
	public GameObject hud_item;
	public GameObject sen_slider;
	public GameObject j_stick;

	void Start () {
		// p_health_chk is copied after health is set, so Update does not call set_damage on the
		// first frame.
		p_health=200;
		p_health_int=200;
		p_health_chk=p_health;
		// These scene paths must exist; if Find returns null, the GetComponent calls below throw.
		fps_h=GameObject.Find("/player/Main Camera/FPS_Hand_P");
		fps_ar=GameObject.Find("/player/Main Camera/FPS_Hand_AR");
		maincam=GameObject.Find("/player/Main Camera").GetComponent<Camera>();
		maincam_listener=(AudioListener)maincam.GetComponent(typeof(AudioListener));
		m_light=GameObject.Find("/player/Main Camera/m_light").GetComponent<Light>();
		player=GameObject.Find("/player/");
		fps_anim_h=(Animator)fps_h.GetComponent(typeof(Animator));
		fps_anim_ar=(Animator)fps_ar.GetComponent(typeof(Animator));
		m_light.enabled=false;
		p_die_flag=false;
		SW=Screen.width;
		SH=Screen.height;
		// Sizes are fractions of the screen width, so the layout scales with the device. On a 1280
		// px wide screen the pause button is 76.8 px square and the fire button is 153.6 px
		// square.
		pauseW=SW*0.06F;
		aimW=SW*0.04F;
		fireW=SW*0.12F;
		gunW=SW*0.2F;
		gunH=SH*0.15F;
		gameoverW=SW*0.7F;
		// The height comes from the width, which keeps a fixed 5.4:1 shape for gameover; the
		// health icon uses 1.97:1 in the same way.
		gameoverH=gameoverW/5.4F;
		retryW=SW*0.12F;
		healthW=SW*0.07F;
		healthH=healthW*1.97F;
		b_count.fontSize=(int)(SW*0.02F);
		score_text.fontSize=(int)(SW*0.025F);
		h_score_n_text.fontSize=(int)(SW*0.025F);
		// Each pair of assignments rebuilds the Rect twice, first with the new width and then with
		// the new height, so the other inset values are kept.
		pause.pixelInset=new Rect(pause.pixelInset.x,pause.pixelInset.y,pauseW,pause.pixelInset.height);
		pause.pixelInset=new Rect(pause.pixelInset.x,pause.pixelInset.y,pause.pixelInset.width,pauseW);
		sound.pixelInset=new Rect(sound.pixelInset.x,sound.pixelInset.y,pauseW*0.85f,sound.pixelInset.height);
		sound.pixelInset=new Rect(sound.pixelInset.x,sound.pixelInset.y,sound.pixelInset.width,pauseW*0.85f);
		fire.pixelInset=new Rect(fire.pixelInset.x,fire.pixelInset.y,fireW,fire.pixelInset.height);
		fire.pixelInset=new Rect(fire.pixelInset.x,fire.pixelInset.y,fire.pixelInset.width,fireW);
		gun.pixelInset=new Rect(gun.pixelInset.x,gun.pixelInset.y,gunW,gun.pixelInset.height);
		gun.pixelInset=new Rect(gun.pixelInset.x,gun.pixelInset.y,gun.pixelInset.width,gunH);
		health.pixelInset=new Rect(health.pixelInset.x,health.pixelInset.y,healthW,health.pixelInset.height);
		health.pixelInset=new Rect(health.pixelInset.x,health.pixelInset.y,health.pixelInset.width,healthH);
		gameover.pixelInset=new Rect(gameover.pixelInset.x,gameover.pixelInset.y,gameoverW,gameover.pixelInset.height);
		gameover.pixelInset=new Rect(gameover.pixelInset.x,gameover.pixelInset.y,gameover.pixelInset.width,gameoverH);
		// A negative half-size offset centres the element on its anchor. For example, a gameover
		// width of 896 px gives an x offset of -448.
		gameover.pixelInset=new Rect(-gameoverW/2,gameover.pixelInset.y,gameover.pixelInset.width,gameover.pixelInset.height);
		gameover.pixelInset=new Rect(gameover.pixelInset.x,-gameoverH/2,gameover.pixelInset.width,gameover.pixelInset.height);
		aim.pixelInset=new Rect(aim.pixelInset.x,aim.pixelInset.y,aimW,aim.pixelInset.height);
		aim.pixelInset=new Rect(aim.pixelInset.x,aim.pixelInset.y,aim.pixelInset.width,aimW);
		aim.pixelInset=new Rect(-aimW/2,aim.pixelInset.y,aim.pixelInset.width,aim.pixelInset.height);
		aim.pixelInset=new Rect(aim.pixelInset.x,-aimW/2,aim.pixelInset.width,aim.pixelInset.height);
		retry.pixelInset=new Rect(retry.pixelInset.x,retry.pixelInset.y,retryW,retry.pixelInset.height);
		retry.pixelInset=new Rect(retry.pixelInset.x,retry.pixelInset.y,retry.pixelInset.width,retryW);
		retry.pixelInset=new Rect(-retryW/2,retry.pixelInset.y,retry.pixelInset.width,retry.pixelInset.height);
		gun_shoot=true;
		but_color=gun.color;
		score=0;
		// Starts with h_gun index 0. Through init_weapon and sellect_weapon this gives a 6-round
		// clip, 20 head damage and 15 body damage.
		gun_type=1;
		gun_h_no=0;
		gun_ar_no=0;
		init_weapon(gun_type,gun_h_no);
		for(int i=0;i<m_flash_h.Length;i++)
			m_flash_h[i].SetActive(false);
		for(int i=0;i<m_flash_ar.Length;i++)
			m_flash_ar[i].SetActive(false);
		gameend=false;
		ax=false;
		sound_flag=true;
		pause_flag=true;
		// main_menu.sound 0 means audio is on (white icon, global volume 1); any other value shows
		// a red icon and mutes all audio.
		if(main_menu.sound==0) {
			sound.color=new Color(1F, 1F, 1F, 0.5f);
			AudioListener.volume=1;
		}
		else {
			sound.color=new Color(1F, 0F, 0F, 0.5f);
			AudioListener.volume=0;
		}
		damage.enabled=false;
	}

	void Update () {
		// Both Began and Stationary touches can start a shot, so a held finger keeps firing. The
		// rate is set by how long each gun_fire takes to set gun_shoot again: 0.43 s per handgun
		// shot, or fire_rate plus 0.03 s per ar shot.
		for(int i=0;i<Input.touchCount;i++) {
			Touch touch=Input.GetTouch(i);
			if(touch.phase==TouchPhase.Began) {
				if(gun_shoot==true&&reload_flag==false&&cur_bullet_count>0) {
					if(fire.HitTest(touch.position)==true&&main_menu.pause==false) {
						gun_shoot=false;
						StartCoroutine(gun_fire(touch.position));
					}
				}
			}
			else if(touch.phase==TouchPhase.Stationary) {
				if(gun_shoot==true&&reload_flag==false&&cur_bullet_count>0) {
					if(fire.HitTest(touch.position)==true&&main_menu.pause==false) {
						gun_shoot=false;
						StartCoroutine(gun_fire(touch.position));
					}
				}
			}
			// The sound button reacts only to Began, and sound_flag blocks it for 0.5 s after each
			// toggle.
			if(touch.phase==TouchPhase.Began) {
				if(sound_flag==true) {
					if(sound.HitTest(touch.position)==true&&main_menu.pause==false) {
						sound_flag=false;
						StartCoroutine(set_sound());
					}
				}
				
			}
		}
		score_text.text="Score - "+score;
		h_score_n_text.text="Highest - "+main_menu.h_score;
		// Health art and the damage overlay are redrawn only when p_health has changed since the
		// last frame.
		if(p_health_chk!=p_health) {
			set_damage();
			p_health_chk=p_health;
		}
		// A reload is started once the clip is empty. The handgun text shows capacity/current,
		// while the ar text shows reserve/current.
		if(gun_type==1) {
			if(cur_bullet_count<=0&&reload_flag==false) {
				reload_flag=true;
				StartCoroutine(reload());
			}
			b_count.text=m_size.ToString()+"/"+cur_bullet_count.ToString();
		}
		else if(gun_type==2) {
			if(cur_bullet_count<=0&&reload_flag==false) {
				reload_flag=true;
				StartCoroutine(reload());
			}
			b_count.text=total_bullet.ToString()+"/"+cur_bullet_count.ToString();
		}
		// p_die_flag makes the death setup run once. Time.timeScale 0 stops scaled time, so
		// coroutines that use WaitForSeconds and the regeneration below stop advancing.
		if(p_health<=0) {
			if(p_die_flag==false) {
				maincam.GetComponent<AudioSource>().PlayOneShot(p_die);
				gameend=true;
				gameover.enabled=true;
				retry.enabled=true;
				damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0);
				fps_ar.SetActive(false);
				fps_h.SetActive(false);
				p_die_flag=true;
				Time.timeScale=0.0f;
				map_cam.SetActive(false);
				gun.enabled=false;
			    score_text.enabled=false;
				h_score_n_text.enabled=false;
				b_count.enabled=false;
				fire.enabled=false;
				health.enabled=false;
				look_pad.enabled=false;
				hud_item.SetActive(false);
				aim.enabled=false;
			}
			// Time.timeScale is restored before LoadLevel because the scale is global and stays
			// the same across a level load.
			if(Input.GetMouseButton(0)) {
				if(gameend==true) {
					if(retry.HitTest(Input.mousePosition)==true) {
						Time.timeScale=1.0f;
						ax=false;
						gameend=false;
						Application.LoadLevel(0);
					}
				}
			}
		}
		// Regeneration: after more than 5 s below maximum, 5% of the maximum is added and the
		// result is clamped. With a maximum of 200, each step adds 10. r_time is not reset when
		// damage lands, so a step can come less than 5 s after a hit.
		if(p_health<p_health_int) {
			r_time+=Time.deltaTime;
			if(r_time>5) {
				p_health=(int)(p_health+p_health_int*0.05f);
				r_time=0;
			}
			p_health=Mathf.Clamp(p_health,0,p_health_int);
		}
		// Holding M clears every PlayerPrefs key on each frame, including the "sound" and
		// "h_score" keys this class writes.
		if(Input.GetKey(KeyCode.M)) {
			PlayerPrefs.DeleteAll();
		}
	}

	/// <summary>
	/// Swaps the on and off states set up in Start and saves the choice under "sound". sound_flag
	/// is set again only after the 0.5 s wait.
	/// </summary>
	public IEnumerator set_sound() {
		if(main_menu.sound==0) {
			main_menu.sound=1;
			PlayerPrefs.SetInt("sound",1);
			sound.color=new Color(1F, 0F, 0F, 0.5f);
			AudioListener.volume=0;
		}
		else {
			main_menu.sound=0;
			PlayerPrefs.SetInt("sound",0);
			sound.color=new Color(1F, 1F, 1F, 0.5f);
			AudioListener.volume=1;
		}
		yield return new WaitForSeconds(0.5f);
		sound_flag=true;
	}

	public IEnumerator gun_fire(Vector2 touch_position) {
		RaycastHit hit=new RaycastHit();
		// The ray always comes from the centre of the viewport, which is where Start places the
		// aim texture, not from the touch point.
		Ray ray=maincam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		if(gun_type==1) {
			maincam.GetComponent<AudioSource>().PlayOneShot(p_shoot_s);
			if(Physics.Raycast(ray,out hit)) {
				// Only colliders tagged "zombie" take damage. The root object is passed so
				// call_hit can find its attack component, and the collider's name tells it whether
				// the head was hit.
				if(hit.collider.tag=="zombie") {
					StartCoroutine(call_hit(hit.collider.transform.root.gameObject,hit.collider.transform.name));
					// Turns the blood effect so its up axis follows the surface normal at the hit
					// point.
					b_rot=Quaternion.FromToRotation(Vector3.up,hit.normal);
					Instantiate(this.blood,hit.point,b_rot);
				}
			}
			// The handgun uses up its round right away; the ar branch does this only after its
			// delays.
			set_bullet_count();
			m_light.enabled=true;
			fps_anim_h.SetInteger("control",1);
			m_flash_h[gun_h_no].SetActive(true);
			m_flash_h[gun_h_no].transform.Rotate(0,0,Random.Range(0,360));
			// Timing: the flash shows for 0.03 s, the light and the firing animation stay 0.1 s
			// longer, and a further 0.3 s passes before the next shot is allowed.
			yield return new WaitForSeconds(0.03F);
			m_flash_h[gun_h_no].SetActive(false);
			yield return new WaitForSeconds(0.1F);
			m_light.enabled=false;
			fps_anim_h.SetInteger("control",0);
			yield return new WaitForSeconds(0.3F);
			gun_shoot=true;
		}
		if(gun_type==2) {
			if(gun_ar_no!=14)
				maincam.GetComponent<AudioSource>().PlayOneShot(ar_shoot_s);
			else
				maincam.GetComponent<AudioSource>().PlayOneShot(ar_shoot_s);
			// ar index 14 spawns laser_bullet at laser_point instead of dealing ray damage. The
			// raycast below still runs, but its damage and blood are skipped for that index.
			if(gun_ar_no==14) {
				Instantiate(laser_bullet,laser_point.transform.position,laser_point.transform.rotation);
			}
			if(Physics.Raycast(ray,out hit)) {
				if(hit.collider.tag=="zombie"&&gun_ar_no!=14) {
					StartCoroutine(call_hit(hit.collider.transform.root.gameObject,hit.collider.transform.name));
					b_rot=Quaternion.FromToRotation(Vector3.up,hit.normal);
					Instantiate(this.blood,hit.point,b_rot);
				}
			}
			if(gun_ar_no!=14)
				fps_anim_ar.SetInteger("control",1);
			yield return new WaitForSeconds(fire_rate);
			// The light is toggled here and then forced off 0.03 s later, so it only flickers.
			m_light.enabled=!m_light.enabled;
			if(gun_ar_no!=14) {
				m_flash_ar[gun_ar_no].SetActive(m_flag);
				m_flash_ar[gun_ar_no].transform.Rotate(0,0,Random.Range(0,360));
				m_flag=!m_flag;
			}
			yield return new WaitForSeconds(0.03F);
			if(gun_ar_no!=14)
				m_flash_ar[gun_ar_no].SetActive(false);
			m_light.enabled=false;
			// The animation goes back to 0 only while rounds remain, so an empty clip leaves it
			// for reload to set to 2.
			if(gun_ar_no!=14&&cur_bullet_count>0)
				fps_anim_ar.SetInteger("control",0);
			set_bullet_count();
			gun_shoot=true;
		}
	}
	//Gun 재장전 실행 
	public IEnumerator reload() {
		// Waits 0.2 s before refilling. The handgun has no reserve: it refills to m_size at once
		// and then locks firing for 3 s.
		yield return new WaitForSeconds(0.2F);
		if(gun_type==1) {
			fps_anim_h.SetInteger("control",2);
			maincam.GetComponent<AudioSource>().PlayOneShot(p_reload);
			cur_bullet_count=m_size;
			b_count.text=m_size.ToString()+"/"+cur_bullet_count.ToString();
			yield return new WaitForSeconds(3);
			fps_anim_h.SetInteger("control",0);
			reload_flag=false;
		}
		if(gun_type==2) {
			yield return new WaitForSeconds(0.2F);
			// With no reserve left, the ar set is dropped and the current h_gun is equipped again;
			// sellect_weapon then refills that clip.
			if(total_bullet==0) {
				gun_type=1;
				fps_anim_ar.SetInteger("control",0);
				reload_flag=false;
				StartCoroutine(switch_weapon(gun_type,gun_h_no));
			}
			else {
				fps_anim_ar.SetInteger("control",2);
				maincam.GetComponent<AudioSource>().PlayOneShot(ar_reload);
				if(total_bullet!=0) {
					// For example, with a reserve of 200 and m_size 20, the reserve is 180 after
					// the first ar reload, and the tenth reload brings it to 0.
					total_bullet=total_bullet-m_size;
					cur_bullet_count=m_size;
				}
				b_count.text=total_bullet.ToString()+"/"+cur_bullet_count.ToString();
				yield return new WaitForSeconds(1.8F);
				fps_anim_ar.SetInteger("control",0);
				reload_flag=false;
			}
		}
	}
	//무기 교체 실행 
	public IEnumerator switch_weapon(int g_type, int w_type) {
		// init_weapon already shows the right hand rig. The switch adds the select sound and 0.1 s
		// of animation state 3, and firing opens again when sellect_weapon sets gun_shoot.
		init_weapon(g_type,w_type);
		switch(g_type) {
		case 1:
			maincam.GetComponent<AudioSource>().PlayOneShot(p_select);
			fps_ar.SetActive(false);
			fps_h.SetActive(true);
			fps_anim_h.SetInteger("control",3);
			yield return new WaitForSeconds(0.1F);
			fps_anim_h.SetInteger("control",0);
			gun.texture=p_text;
			yield return new WaitForSeconds(0.3F);
			break;
		case 2:
			maincam.GetComponent<AudioSource>().PlayOneShot(ar_select);
			fps_h.SetActive(false);
			fps_ar.SetActive(true);
			fps_anim_ar.SetInteger("control",3);
			yield return new WaitForSeconds(0.1F);
			fps_anim_ar.SetInteger("control",0);
			gun.texture=ar_text;
			yield return new WaitForSeconds(0.3F);
			break;
		}
	}
	//무기 초기화 
	public void init_weapon(int g_type, int w_type) {
		deselect_all(g_type);
		switch(g_type) {
		case 1: {
			gun.texture=p_text;
			fps_h.SetActive(true);
			fps_ar.SetActive(false);
			h_gun[w_type].SetActive(true);
			// Damage grows with the index. For example, h_gun index 3 gives 80 head and 60 body
			// damage, and ar index 3 gives 40 and 20.
			damage_head=(w_type+1)*20;
			damage_body=(w_type+1)*15;
			break;
		}
		case 2: {
			gun.texture=ar_text;
			fps_h.SetActive(false);
			fps_ar.SetActive(true);
			ar[w_type].SetActive(true);
			damage_head=(w_type+1)*10;
			damage_body=(w_type+1)*5;
			break;
		}
		}
		// The stats are set right away in the coroutine's first step, but gun_shoot is set again
		// only after its 0.5 s wait.
		StartCoroutine(sellect_weapon(g_type,w_type));
	}
	// 모든 무기 화면에서 끄기 
	public void deselect_all(int g_type) {
		// Only the array for the chosen type is cleared; the other type's whole hand rig is hidden
		// by init_weapon.
		if(g_type==1) {
			for(int i=0;i<h_gun.Length;i++) {
				h_gun[i].SetActive(false);
				m_flash_h[i].SetActive(false);
			}
		}
		if(g_type==2) {
			for(int i=0;i<ar.Length;i++) {
				ar[i].SetActive(false);
				// Index 14 is skipped here, as in gun_fire, which never uses m_flash_ar for that
				// weapon.
				if(i!=14)
					m_flash_ar[i].SetActive(false);
			}
		}
	}
	// Gun/AR 선택 처리 
	public IEnumerator sellect_weapon(int g_type, int w_type) {
		// An index outside the cases keeps the previous m_size and sound. The handgun branch never
		// changes total_bullet.
		if(g_type==1) {
			switch(w_type) {
			case 0:
				m_size=6;
				p_shoot_s=p_shoot_sound[0];
				break;
			case 1:
				m_size=10;
				p_shoot_s=p_shoot_sound[1];
				break;
			case 2:
				m_size=10;
				p_shoot_s=p_shoot_sound[1];
				break;
			case 3:
				m_size=15;
				p_shoot_s=p_shoot_sound[2];
				break;
			case 4:
				m_size=15;
				p_shoot_s=p_shoot_sound[2];
				break;
			case 5:
				m_size=20;
				p_shoot_s=p_shoot_sound[3];
				break;
			case 6:
				m_size=20;
				p_shoot_s=p_shoot_sound[3];
				break;
			case 7:
				m_size=25;
				p_shoot_s=p_shoot_sound[4];
				break;
			case 8:
				m_size=25;
				p_shoot_s=p_shoot_sound[4];
				break;
			case 9:
				m_size=30;
				p_shoot_s=p_shoot_sound[5];
				break;
			}
			cur_bullet_count=m_size;
			b_count.text=m_size.ToString()+"/"+cur_bullet_count.ToString();
		}
		// The ar reserve is ten times the clip for indices 0–13; index 14 has 300 for a 50-round
		// clip, which allows six reloads.
		if(g_type==2) {
			switch(w_type) {
			case 0:
				m_size=20;
				total_bullet=200;
				fire_rate=0.1f;
				ar_shoot_s=ar_shoot_sound[0];
				break;
			case 1:
				m_size=20;
				total_bullet=200;
				fire_rate=0.1f;
				ar_shoot_s=ar_shoot_sound[0];
				break;
			case 2:
				m_size=25;
				total_bullet=250;
				fire_rate=0.08f;
				ar_shoot_s=ar_shoot_sound[1];
				break;
			case 3:
				m_size=25;
				total_bullet=250;
				fire_rate=0.08f;
				ar_shoot_s=ar_shoot_sound[1];
				break;
			case 4:
				m_size=25;
				total_bullet=250;
				fire_rate=0.08f;
				ar_shoot_s=ar_shoot_sound[1];
				break;
			case 5:
				m_size=30;
				total_bullet=300;
				fire_rate=0.06f;
				ar_shoot_s=ar_shoot_sound[2];
				break;
			case 6:
				m_size=30;
				total_bullet=300;
				fire_rate=0.06f;
				ar_shoot_s=ar_shoot_sound[2];
				break;
			case 7:
				m_size=30;
				total_bullet=300;
				fire_rate=0.06f;
				ar_shoot_s=ar_shoot_sound[2];
				break;
			case 8:
				m_size=35;
				total_bullet=350;
				fire_rate=0.05f;
				ar_shoot_s=ar_shoot_sound[3];
				break;
			case 9:
				m_size=35;
				total_bullet=350;
				fire_rate=0.05f;
				ar_shoot_s=ar_shoot_sound[3];
				break;
			case 10:
				m_size=35;
				total_bullet=350;
				fire_rate=0.05f;
				ar_shoot_s=ar_shoot_sound[3];
				break;
			case 11:
				m_size=50;
				total_bullet=500;
				fire_rate=0.03f;
				ar_shoot_s=ar_shoot_sound[4];
				break;
			case 12:
				m_size=150;
				total_bullet=1500;
				fire_rate=0.01f;
				ar_shoot_s=ar_shoot_sound[5];
				break;
			case 13:
				m_size=200;
				total_bullet=2000;
				fire_rate=0.01f;
				ar_shoot_s=ar_shoot_sound[6];
				break;
			case 14:
				m_size=50;
				total_bullet=300;
				fire_rate=0.2f;
				ar_shoot_s=ar_shoot_sound[7];
				break;
			}
			cur_bullet_count=m_size;
			b_count.text=total_bullet.ToString()+"/"+cur_bullet_count.ToString();
		}
		yield return new WaitForSeconds(0.5f);
		gun_shoot=true;
	}
	//총알 촐력 
	public void set_bullet_count() {
		cur_bullet_count--;
		b_count.text=total_bullet.ToString()+"/"+cur_bullet_count.ToString();
	}
	//플레이어 체력 출력 
	public void set_damage() {
		if(p_health<p_health_int&&p_health>p_health_int*0.9f) {
			health.texture=health_text[1];
			damage.enabled=false;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0F);
		}
		else if(p_health<=p_health_int*0.9f&&p_health>p_health_int*0.8f) {
			health.texture=health_text[2];
			damage.enabled=false;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0F);
		}
		else if(p_health<=p_health_int*0.8f&&p_health>p_health_int*0.7f) {
			health.texture=health_text[3];
			damage.enabled=false;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0F);
		}
		else if(p_health<=p_health_int*0.7f&&p_health>p_health_int*0.6f) {
			health.texture=health_text[4];
			damage.enabled=false;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0F);
		}
		else if(p_health<=p_health_int*0.6f&&p_health>p_health_int*0.5f) {
			health.texture=health_text[5];
			damage.enabled=false;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0F);
		}
		else if(p_health<=p_health_int*0.5f&&p_health>p_health_int*0.4f) {
			health.texture=health_text[6];
			damage.enabled=false;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0F);
		}
		else if(p_health<=p_health_int*0.4f&&p_health>p_health_int*0.3f) {
			health.texture=health_text[7];
			damage.enabled=true;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0.05f);
		}
		else if(p_health<=p_health_int*0.3f&&p_health>p_health_int*0.2f) {
			health.texture=health_text[8];
			damage.enabled=true;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0.1f);
		}
		else if(p_health<=p_health_int*0.2f&&p_health>p_health_int*0.1f) {
			health.texture=health_text[9];
			damage.enabled=true;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0.15f);
		}
		else if(p_health<=p_health_int*0.1f&&p_health>0) {
			health.texture=health_text[10];
			damage.enabled=true;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0.2f);
		}
		else {
			health.texture=health_text[0];
			damage.enabled=false;
			damage.color=new Color(damage.color.r,damage.color.g,damage.color.b,0F);
		}
	}
	//좀비에게 총 쏘기 
	public IEnumerator call_hit(GameObject zombie,string part_name) {
		float speed=0;
		// The zombie root must carry an attack component, which holds its health, speed, state and
		// distance.
		attack z_anim=(attack)zombie.GetComponent(typeof(attack));
		// This is skipped if the zombie is already dead, so only a live zombie takes damage. Speed
		// is frozen during the 0.18 s hit reaction and then set back to the zombie's walking speed;
		// a dead zombie gets its speed set back to 0 at the end.
		if(z_anim.z_health>0) {
			speed=z_anim.speed_reset;
			z_anim.speed=0.001f;
			// A hit sound plays on half of the hits, picked from five clips.
			int rand_z_int=Random.Range(0,2);
			if(rand_z_int==0) {
				int rand_z_hit=Random.Range(0,5);
				if(rand_z_hit==0)z_hit=zombie_hit;
				else if(rand_z_hit==1)z_hit=zombie_hit1;
				else if(rand_z_hit==2)z_hit=zombie_hit2;
				else if(rand_z_hit==3)z_hit=zombie_hit3;
				else z_hit=zombie_hit4;
				maincam.GetComponent<AudioSource>().PlayOneShot(z_hit);
			}
			Animator z_animator=(Animator)zombie.GetComponent(typeof(Animator));
			// During the hit reaction, "init" state plays animation 1 and "attack" state plays
			// animation 5.
			if(z_anim.state=="init")
				z_animator.SetInteger("control",1);
			else if(z_anim.state=="attack")
				z_animator.SetInteger("control",5);
			if(part_name=="head") {
				z_anim.z_health=z_anim.z_health-damage_head;
				z_animator.SetFloat("hit",8);
			}
			else {
				z_anim.z_health=z_anim.z_health-damage_body;
				// The integer Range excludes its upper bound, so a body hit picks 1–7 and the
				// value 8 is left for head hits.
				z_animator.SetFloat("hit",Random.Range(1,8));
			}
			yield return new WaitForSeconds(0.18f);
			// After the reaction, a zombie that is not dead goes back to chasing (2, "init") if
			// its dist is more than 1, or else to attacking (6, "attack").
			if(z_anim.dist>1&&z_anim.die==false) {
				z_animator.SetInteger("control",2);
				z_anim.state="init";
			}
			else if(z_anim.dist<=1&&z_anim.die==false) {
				z_animator.SetInteger("control",6);
				z_anim.state="attack";
			}
		}
		z_anim.speed=speed;
	}
	//발걸음 소리 처리 
	public IEnumerator foot_steps() {
		// f_step_flag keeps steps from overlapping: a new step sound starts only after the
		// previous clip's full length has passed.
		if(f_step_flag==false) {
			f_step_flag=true;
			maincam.GetComponent<AudioSource>().PlayOneShot(f_step);
			yield return new WaitForSeconds(f_step.length);
			f_step_flag=false;
		}
	}

	//게임 일시정지 
	void OnApplicationPause(bool pauseStatus) {
		// Does nothing after death, so the game-over screen stays. Otherwise it nearly stops time,
		// saves a better score as the high score, and swaps the in-game HUD for the pause items.
		if(pauseStatus&&gameend==false) {
			Time.timeScale=0.0001f;		
			main_menu.pause=true;
			if(score>main_menu.h_score) {
				PlayerPrefs.SetInt("h_score",score);
				main_menu.h_score=score;
			}
			PlayerPrefs.Save();
			if(gun_type==1)
				fps_h.SetActive(false);
			else
				fps_ar.SetActive(false);
			map_cam.SetActive(false);
			pause_items.SetActive(false);
			hud_obj.SetActive(false);
			igm.SetActive(true);
			sen_slider.SetActive(true);
			j_stick.SetActive(false);
		}
	}

    void OnApplicationQuit() {
		// The higher score is written to PlayerPrefs only; main_menu.h_score is not updated here.
		if(score>main_menu.h_score)
			PlayerPrefs.SetInt("h_score",score);
		PlayerPrefs.Save();
	}
}
