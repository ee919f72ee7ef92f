// The Unity project's scenes and prefabs, built in code as its assets would give them.
// Art is a blank placeholder: 1x1 textures and silent clips with names and lengths.
using System.Linq;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// The list index is the scene number used by Host.load and Application.LoadLevel: menu 0, game
	/// 1, help 2; clearing first keeps a second call from adding duplicates.
	/// </summary>
	public static void register () {
		Host.scenes.Clear();
		Host.scenes.Add(menu);
		Host.scenes.Add(game);
		Host.scenes.Add(help);
	}

	static GameObject obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		// The constructor adds the object to Host.objects, so everything built here joins
		// whichever scene is loading.
		var g = new GameObject(name) { tag = tag };
		if(parent != null)
			g.transform.parent = parent.transform;
		// Set after parenting, so x, y, z are relative to the parent; the parent setter keeps
		// world position, so an earlier local position would be shifted.
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject[] objs (string name, int n, GameObject parent) {
		// Names get their index appended, for example pistol0 to pistol9.
		return Enumerable.Range(0, n).Select(i => obj(name + i, parent)).ToArray();
	}

	static Collider col (GameObject g, float radius) {
		var c = g.AddComponent<Collider>();
		c.radius = radius;
		return c;
	}

	static Texture2D tex (string name) {
		return new Texture2D(1, 1) { name = name };
	}

	static Sprite sprite (string name, float width) {
		// Height is always 100 pixels; at 100 pixels a unit a width of 540 gives a sprite 5.4
		// units wide.
		return Sprite.Create(tex(name), new Rect(0, 0, width, 100), new Vector2(0.5f, 0.5f));
	}

	static AudioClip clip (string name, float length = 1) {
		// Samples are length times 44100 at 44100 Hz, so the clip's length comes back as roughly
		// the seconds given.
		return AudioClip.Create(name, (int)(44100 * length), 1, 44100, false);
	}

	static AudioClip[] clips (string name, int n) {
		return Enumerable.Range(0, n).Select(i => clip(name + i)).ToArray();
	}

	// A HUD image at (x, y) in viewport units, w x h pixels from there.
	static GUITexture img (string name, GameObject parent, float x, float y, float w = 0, float h = 0) {
		// Under a parent at the origin, x and y are the image's viewport position and the inset
		// grows from that corner in pixels.
		var t = obj(name, parent, x, y).AddComponent<GUITexture>();
		t.texture = tex(name);
		t.pixelInset = new Rect(0, 0, w, h);
		return t;
	}

	static Camera camera (float x, float y, float z, GameObject parent = null) {
		// The MainCamera tag is what makes Camera.main find it; the scripts' speaker and listener
		// sit on the same object.
		var cam = obj("Main Camera", parent, x, y, z, "MainCamera");
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AudioListener>();
		return cam.AddComponent<Camera>();
	}

	// Scene 0: the main menu.
	static void menu () {
		var cam = camera(0, 1, -10);
		// Each menu button gets a sprite, a clickable collider and main_menu, which acts on the
		// object's name.
		GameObject button (string name, float x) {
			var b = obj(name, null, x, 1, -5);
			b.AddComponent<SpriteRenderer>().sprite = sprite(name, 100);
			col(b, 0.5f);
			b.AddComponent<main_menu>();
			return b;
		}
		button("play", 0);
		var align = obj("button_align").AddComponent<button_align>();
		align.cam = cam;
		align.sound_main_menu = button("sound_main_menu", 1);
		align.help = button("help", -1);
		obj("GameController").AddComponent<GameController>();
		obj("SoundMuter").AddComponent<SoundMuter>();
		for(int i=1; i<=3; i++) {
			// Three zombies tagged "1", "2" and "3" at x = -2, 0 and 2, matching the three random
			// values GameController makes.
			var z = obj("zombie" + i, null, i * 2 - 4, 0, 0, i.ToString());
			z.AddComponent<Animator>();
			z.AddComponent<zombie_start>();
		}
	}

	// Scene 2: five help pages that scroll, the arrows and the back button.
	static void help () {
		var cam = camera(0, 0, -10);
		var pages = obj("help_obj");
		var click = clip("click", 0.2f);
		// One back button shared by every page and by button_align; built inactive, so it is
		// neither printed nor clickable until something activates it.
		var back = obj("back");
		back.AddComponent<SpriteRenderer>().sprite = sprite("back", 100);
		col(back, 0.5f);
		back.AddComponent<main_menu>();
		back.SetActive(false);
		// Every page and arrow gets the same page root, camera, click clip and back button, but
		// fresh arrow sprites of its own.
		help_align page (string name, GameObject parent, float width) {
			var g = obj(name, parent);
			g.AddComponent<SpriteRenderer>().sprite = sprite(name, width);
			var h = g.AddComponent<help_align>();
			h.help_obj = pages;
			h.cam = cam;
			h.click = click;
			h.back = back;
			h.left_normal = sprite("left_normal", 100);
			h.left_select = sprite("left_select", 100);
			h.right_normal = sprite("right_normal", 100);
			h.right_select = sprite("right_select", 100);
			return h;
		}
		for(int i=1; i<=5; i++)
			page("help" + i, pages, 540);
		// The arrows are help_align objects too but sit at the root, outside help_obj, and get
		// colliders so they can be clicked.
		var left = page("left", null, 100).gameObject;
		var right = page("right", null, 100).gameObject;
		col(left, 0.5f);
		col(right, 0.5f);
		var align = obj("button_align").AddComponent<button_align>();
		align.cam = cam;
		align.back = back;
		align.left = left;
		align.right = right;
		obj("SoundMuter").AddComponent<SoundMuter>();
	}

	// Scene 1: the game.
	static void game () {
		var player = obj("player", null, 71, 194.5f, 128);
		col(player, 1);
		var h = player.AddComponent<hit>();
		h.pain1 = clip("pain1");
		h.pain2 = clip("pain2");
		h.pain3 = clip("pain3");
		h.z_hit = clip("player_hit");
		h.zombie_shought = clips("zombie_shout", 3);
		// A child of the player, 1.6 up, so it follows the player's position and yaw; the hands
		// and light hang under it.
		var cam = camera(0, 1.6f, 0, player).gameObject;
		var fps_h = obj("FPS_Hand_P", cam);
		var fps_ar = obj("FPS_Hand_AR", cam);
		fps_h.AddComponent<Animator>();
		fps_ar.AddComponent<Animator>();
		obj("m_light", cam).AddComponent<Light>();

		var hud_go = obj("HUD");
		var hud = hud_go.AddComponent<HudDisplay>();
		// Counts: 10 pistol parts and 10 flashes under the pistol hand, 15 rifle parts and 14
		// flashes under the rifle hand.
		hud.h_gun = objs("pistol", 10, fps_h);
		hud.m_flash_h = objs("flash_p", 10, fps_h);
		hud.ar = objs("ar", 15, fps_ar);
		hud.m_flash_ar = objs("flash_ar", 14, fps_ar);
		hud.laser_point = obj("laser_point", cam, 0, -0.2f, 0.5f);
		hud.p_text = tex("pistol");
		hud.ar_text = tex("ar");
		hud.damage_text = tex("damage");
		// Eleven health textures, health0 to health10.
		hud.health_text = Enumerable.Range(0, 11).Select(i => tex("health" + i)).ToArray();
		hud.hud_obj = obj("hud_obj", hud_go);
		hud.pause_items = obj("pause_items", hud_go);
		hud.hud_item = obj("hud_item", hud_go);
		hud.j_stick = obj("j_stick", hud_go);
		hud.map_cam = obj("map_cam", hud_go);
		hud.igm = img("igm", hud_go, 0.3f, 0.35f, 512, 288).gameObject;
		hud.sen_slider = img("sen_slider", hud_go, 0.3f, 0.2f, 512, 50).gameObject;
		hud.igm.SetActive(false);
		// Built and then switched off, so they print only once a script turns them on.
		hud.sen_slider.SetActive(false);
		hud.gun = img("gun", hud.hud_obj, 0.6f, 0.02f);
		hud.fire = img("fire", hud.hud_obj, 0.85f, 0.1f);
		hud.aim = img("aim", hud.hud_obj, 0.5f, 0.5f);
		hud.health = img("health", hud.hud_obj, 0.02f, 0.7f);
		hud.shoot_area = img("shoot_area", hud.hud_obj, 0.35f, 0.05f, 128, 128);
		hud.look_pad = img("look_pad", hud.j_stick, 0.02f, 0.05f, 256, 256);
		hud.pause = img("pause", hud.pause_items, 0.92f, 0.88f);
		hud.sound = img("sound", hud.hud_item, 0.85f, 0.88f);
		// Inset of the full screen size from (0, 0), so the damage image covers the whole screen.
		hud.damage = img("damage", hud_go, 0, 0, Screen.width, Screen.height);
		hud.gameover = img("gameover", hud_go, 0.5f, 0.6f);
		hud.retry = img("retry", hud_go, 0.5f, 0.2f);
		// Only the component is disabled and the object stays active; print lists enabled images
		// only.
		hud.gameover.enabled = false;
		hud.retry.enabled = false;
		hud.b_count = obj("b_count", hud.hud_obj).AddComponent<GUIText>();
		hud.score_text = obj("score_text", hud.hud_obj).AddComponent<GUIText>();
		hud.h_score_n_text = obj("h_score_n_text", hud.hud_obj).AddComponent<GUIText>();
		hud.f_step = clip("f_step", 0.4f);
		hud.p_die = clip("p_die");
		hud.p_reload = clip("p_reload");
		hud.p_select = clip("p_select");
		hud.p_shoot_sound = clips("p_shoot", 6);
		hud.ar_reload = clip("ar_reload");
		hud.ar_select = clip("ar_select");
		hud.ar_shoot_sound = clips("ar_shoot", 8);
		hud.zombie_hit = clip("zombie_hit");
		hud.zombie_hit1 = clip("zombie_hit1");
		hud.zombie_hit2 = clip("zombie_hit2");
		hud.zombie_hit3 = clip("zombie_hit3");
		hud.zombie_hit4 = clip("zombie_hit4");

		var blood = obj("blood");
		blood.AddComponent<blood>();
		// Taken out of the scene as a prefab; scripts get copies only through Instantiate.
		hud.blood = Host.prefab(blood);
		var shot = obj("laser", null, 0, 0, 0, "laser");
		col(shot, 0.3f);
		shot.AddComponent<laser>().poof_sound = clip("poof");
		hud.laser_bullet = Host.prefab(shot);

		var zi = obj("zombie_init").AddComponent<zombie_init>();
		zi.player = player;
		zi.zombie_sound = clips("zombie_sound", 9);
		// One poof prefab shared by every zombie.
		var poof = Host.prefab(obj("poof"));
		var claw = tex("claw");
		// Order matters: zombie() reads index 0 as the die clip, 1 as die1 and 2 as the fall, with
		// lengths 1, 2 and 0.5 s.
		AudioClip[] die = { clip("zombie_die", 1), clip("zombie_die1", 2), clip("zombie_fall", 0.5f) };
		GameObject[] zombies (string name, int n) {
			// Each prefab is its own tree: 3 fat, 5 female and 4 male.
			return Enumerable.Range(0, n).Select(i => zombie(name + i, poof, claw, die)).ToArray();
		}
		zi.fat_pref = zombies("fat", 3);
		zi.female_pref = zombies("female", 5);
		zi.male_pref = zombies("male", 4);

		// The player cannot walk here, so the pickup's trigger reaches it from anywhere it appears.
		var sp = obj("spawn");
		// Trigger overlap needs centre distance below the sum of radii, so with the player's
		// radius of 1 that is any distance under 13.
		col(sp, 12);
		var s = sp.AddComponent<spawn>();
		// The spawn's own weapon objects, separate from the ones under the player's hands.
		s.weapons_h = objs("pistol", 10, sp);
		s.weapons_ar = objs("ar", 15, sp);
		s.use = img("use", hud.hud_obj, 0.75f, 0.3f);
		s.use_text = obj("use_text", hud.hud_obj).AddComponent<GUIText>();
		s.use_text.text = "Use";
		s.Hud = hud;
		s.effect = sp.AddComponent<ParticleEmitter>();

		for(int i=0; i<2; i++) {
			// Two lamps at x = 60 and 80, near the player's height.
			var lamp = obj("lamp" + i, null, 60 + i * 20, 200, 128);
			lamp.AddComponent<Light>();
			lamp.AddComponent<light_blink>();
		}
	}

	// A zombie prefab: animation is not rebuilt, so the hands do not swing.
	static GameObject zombie (string name, GameObject poof, Texture claw, AudioClip[] die) {
		var z = obj(name);
		z.AddComponent<Animator>();
		z.AddComponent<AudioSource>();
		var a = z.AddComponent<attack>();
		a.zombie_die = die[0];
		a.zombie_die1 = die[1];
		a.zombie_fall = die[2];
		a.poof = poof;
		// Head and body sit under the zombie root, so a trigger from another root reaches both the
		// part and the zombie itself.
		col(obj("head", z, 0, 1.6f, 0, "zombie"), 0.25f).gameObject.AddComponent<ZombieDeath>();
		col(obj("body", z, 0, 1.0f, 0, "zombie"), 0.4f).gameObject.AddComponent<ZombieDeath>();
		foreach(var (hand, x) in new[] { ("r_hand", 0.2f), ("l_hand", -0.2f) }) {
			var g = obj(hand, z, x, 1.0f, 0.4f, hand);
			// Disabled hand colliders take part in neither raycasts nor triggers until a script
			// enables them.
			col(g, 0.3f).enabled = false;
			g.AddComponent<ClawHand>().claw_text = claw;
		}
		obj("arrow", z, 0, 2.2f, 0, "arrow");
		// Removes the zombie and all its parts from the scene.
		return Host.prefab(z);
	}
}
