// The jobs, played through the example's scenes and the stand-in's frames.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives static state shared by the game classes and Host, such as scores, prefs, time
/// scale and heard clips. The constructor therefore resets that state, and the assembly attribute
/// stops tests running in parallel, so one test's values cannot leak into another.
/// </summary>
public class Tests {

	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one.
	/// </summary>
	public Tests () {
		Scenes.register();
		// Clears the prefs file that pause_saves_the_best_score_and_quitting_saves_prefs sets with
		// use_prefs.
		Host.prefs_file = null;
		PlayerPrefs.DeleteAll();
		// The game-over path sets timeScale to 0, so it is put back to 1 here.
		Time.timeScale = 1;
		main_menu.sound = 0;
		main_menu.pause = false;
		// A fixed seed makes wave sizes, zombie health and pickups repeat from run to run, while
		// the asserts still use ranges.
		Random.InitState(7);
	}

	/// <summary>
	/// Treats each step as 0.02 s and rounds the count, so frames(4.8f) runs 240 steps and
	/// frames(0.4f) runs 20. Plain truncation could lose a step whenever the float division lands
	/// just under a whole number.
	/// </summary>
	static void frames (float seconds) {
		for(int i=0; i<(int)System.Math.Round(seconds / 0.02f); i++)
			Host.step();
	}

	/// <summary>
	/// First throws when no object has the name, so a missing object fails the test at this lookup.
	/// </summary>
	static GameObject find (string name) => Host.objects.First(g => g.name == name);
	static HudDisplay hud => find("HUD").GetComponent<HudDisplay>();
	static spawn pickup => find("spawn").GetComponent<spawn>();
	/// <summary>
	/// Names of the clips heard since the last clear. game() clears the list, so asserts see only
	/// the sounds made after setup.
	/// </summary>
	static string[] heard => Host.heard.Select(c => c.name).ToArray();

	static void click (string name) {
		// The following step lets the clicked script react before the test asserts.
		Host.send(find(name), "OnMouseDown");
		Host.step();
	}

	static Vector2 centre (string name) {
		var r = find(name).GetComponent<GUITexture>().GetScreenRect();
		// Centre of the image's screen rect, so a touch placed here lands on that image.
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	// A finger on a HUD image: Began, then Stationary.
	static void hold (string name, float seconds = 0) {
		// Runs at least one frame, so hold(name) alone is a single Began touch. hold("fire",
		// 0.34f) gives 17 frames: one Began followed by 16 Stationary.
		for(int i=0; i<System.Math.Max(1, (int)System.Math.Round(seconds / 0.02f)); i++) {
			Host.touches.Add(new Touch { phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary, position = centre(name) });
			Host.step();
		}
	}

	// The game scene; waves are held back unless asked for.
	static void game (bool waves = false) {
		// Scene 1 is the game scene, the level the main menu's play button loads.
		Host.load(1);
		Host.step();
		// Turning zombie_init off holds waves back, while its fat_pref list stays reachable for
		// zombie().
		find("zombie_init").GetComponent<zombie_init>().enabled = waves;
		Host.heard.Clear();
	}

	static attack zombie (float x, float z, bool start = true) {
		// Spawns from the first fat_pref prefab. At z 128.9 on x 71 the zombie is in reach of the
		// player, and at z 133 to 140 it is further off.
		var g = (GameObject)Object.Instantiate(find("zombie_init").GetComponent<zombie_init>().fat_pref[0], new Vector3(x, 194.5f, z), Quaternion.identity);
		// With start false the zombie gets no frame of its own yet, so it starts on the same step
		// as the next one spawned.
		if(start)
			Host.step();
		return g.GetComponent<attack>();
	}

	/// <summary>
	/// Searches direct children only, by names such as head, r_hand and l_hand.
	/// </summary>
	static Collider part (attack a, string name) => a.transform.Cast<Transform>().First(t => t.name == name).GetComponent<Collider>();

	/// <summary>
	/// Leaves out zombies flagged die, so a wave counts as cleared as soon as each zombie has died,
	/// before the objects go away.
	/// </summary>
	static attack[] zombies => Host.objects.Select(g => g.GetComponent<attack>()).Where(a => a != null && !a.die).ToArray();

	// The use button with a pickup of type g_type, number g_no in reach.
	static void equip (int g_type, int g_no) {
		// Sets the pickup's fields as though a pickup of this type and model were in reach, then
		// presses use. The 0.6 s that follows passes before the next press or assert.
		pickup.use_display = true;
		pickup.use_flag = true;
		pickup.rand = g_type;
		pickup.rand_w = g_no;
		hold("use");
		frames(0.6f);
	}

	[Fact]
	public void main_menu_buttons_open_scenes_and_save_the_sound () {
		// The prefs are set before scene 0 loads, so the menu reads them on its first step.
		PlayerPrefs.SetInt("help", 1);
		PlayerPrefs.SetInt("h_score", 40);
		Host.load(0);
		Host.step();
		Assert.Equal(1, GameController.help);
		Assert.Equal(40, main_menu.h_score);
		Assert.Equal(GameController.rand_no[1], find("zombie2").GetComponent<Animator>().GetFloat("start"));
		Assert.NotEqual(-5f, find("help").transform.localPosition.z);
		click("sound_main_menu");
		// An extra step after the click, before the saved sound is checked.
		Host.step();
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(0, AudioListener.volume);
		click("help");
		Assert.Equal(2, Application.loadedLevel);
		// Reloading the menu shows the sound choice outlasts a scene change.
		Host.load(0);
		Host.step();
		Assert.Equal(1, main_menu.sound);
		click("play");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void help_pages_scroll_and_the_first_pass_shows_back () {
		// help 0 marks a first visit; pressing right then saves help as 1 and shows back.
		GameController.help = 0;
		Host.load(2);
		Host.step();
		Assert.Equal(7.4f, find("help2").transform.position.x, 3);
		click("right");
		Assert.Equal(1, help_align.pos);
		Assert.Equal(1, PlayerPrefs.GetInt("help"));
		Assert.True(find("back").activeInHierarchy);
		Assert.Contains("click", heard);
		frames(2);
		// After two seconds help_obj has slid one page width, from 0 to -7.4.
		Assert.Equal(-7.4f, find("help_obj").transform.position.x, 1);
		click("left");
		Assert.Equal(0, help_align.pos);
		click("back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void first_wave_comes_at_five_seconds_and_the_next_five_after_it_is_cleared () {
		game(true);
		// 240 steps with no zombies; the next 20 steps cross the five-second mark.
		frames(4.8f);
		Assert.Empty(zombies);
		frames(0.4f);
		var wave = zombies;
		Assert.InRange(wave.Length, 2, 4);
		Assert.Equal(wave.Length, zombie_init.t_zombie);
		Assert.Equal(200, HudDisplay.p_health_int);
		// Zeroing health kills the whole wave. The next wave again comes 5 s after the clear, and
		// the player's health rises from 200 to 210.
		foreach(var a in wave)
			a.z_health = 0;
		frames(4.8f);
		Assert.Empty(zombies);
		frames(0.4f);
		Assert.NotEmpty(zombies);
		Assert.Equal(210, HudDisplay.p_health_int);
	}

	[Fact]
	public void a_zombie_waits_walks_dies_and_goes () {
		game();
		var a = zombie(71, 133);
		// The zombie still stands at z 133 after 1.9 s, and by 2.9 s it has walked toward lower z.
		frames(1.9f);
		Assert.Equal(133, a.transform.position.z, 3);
		frames(1);
		Assert.True(a.transform.position.z < 132.5f);
		a.z_health = 0;
		// Two steps pass before the death clip and the 10 points for the kill are checked.
		Host.step();
		Host.step();
		Assert.Contains(a.z_die_sound.name, heard);
		Assert.Equal(10, HudDisplay.score);
		Assert.False(part(a, "head").enabled);
		// The wait covers the death clip plus 5.3 s. By then the fall has sounded and Unity's
		// overloaded == reports the destroyed zombie as null.
		frames(a.z_die_sound.length + 5.3f);
		Assert.Contains("zombie_fall", heard);
		Assert.True(a == null);
		// With the player's z_time at 100, the next step plays a zombie_shout clip.
		find("player").GetComponent<hit>().z_time = 100;
		Host.step();
		Assert.Contains(heard, n => n.StartsWith("zombie_shout"));
	}

	[Fact]
	public void the_fire_button_shoots_along_the_crosshair () {
		game();
		var a = zombie(71, 138);
		var health = a.z_health;
		// A single fire frame at a zombie straight ahead takes head damage, and the pistol count
		// drops from 6/6 to 6/5.
		hold("fire");
		Assert.Equal(health - HudDisplay.damage_head, a.z_health);
		Assert.Equal(8, a.GetComponent<Animator>().GetFloat("hit"));
		Assert.Equal("6/5", hud.b_count.text);
		Assert.Contains("p_shoot0", heard);
		Assert.True(hud.m_flash_h[0].activeInHierarchy);
		Assert.Contains(Host.objects, g => g.name == "blood");
	}

	[Fact]
	public void each_zombie_walks_on_at_its_own_speed_after_its_hit_reaction () {
		game();
		equip(2, 0);
		var a = zombie(71, 140);
		var b = zombie(71, 116);
		frames(2.1f);
		// The AR hits a, then b twice, each within the reaction to the hit before.
		hold("fire");
		// Turning the player 180 degrees moves the crosshair from a at z 140 to b at z 116 behind.
		find("player").transform.Rotate(0, 180, 0);
		hold("fire", 0.34f);
		frames(0.2f);
		// 0.2 s after the last shot, each zombie is back at its own speed_reset.
		Assert.Equal(a.speed_reset, a.speed);
		Assert.Equal(b.speed_reset, b.speed);
	}

	[Fact]
	public void empty_magazines_reload_and_the_ar_falls_back_to_the_pistol () {
		game();
		// 2.7 s of fire empties the pistol, reloads it and ends at 6/6.
		hold("fire", 2.7f);
		Assert.Equal("6/6", hud.b_count.text);
		Assert.Contains("p_reload", heard);
		frames(3);
		equip(2, 0);
		Assert.Equal("200/20", hud.b_count.text);
		// 3.8 s of fire takes the AR from 200/20 to 180/20.
		hold("fire", 3.8f);
		Assert.Equal("180/20", hud.b_count.text);
		frames(2);
		// With no reserve left, firing the AR empty switches to the pistol.
		HudDisplay.total_bullet = 0;
		hold("fire", 3.8f);
		Assert.Equal(1, HudDisplay.gun_type);
		Assert.Equal("pistol", hud.gun.texture.name);
	}

	[Fact]
	public void a_zombie_in_reach_claws_once_with_one_hand () {
		game();
		var a = zombie(71, 128.9f);
		frames(0.4f);
		// One claw in 0.4 s takes between 2 and 6 health.
		Assert.InRange(HudDisplay.p_health, 194, 198);
		Assert.NotEqual(part(a, "r_hand").enabled, part(a, "l_hand").enabled);
		// Single throws unless exactly one claw image is enabled.
		var claw = Host.objects.Where(g => g.name == "Claw_Obj").Select(g => g.GetComponent<GUITexture>()).Single(c => c.enabled);
		Assert.Contains(heard, n => n.StartsWith("pain") || n == "player_hit");
		frames(0.6f);
		Assert.False(claw.enabled);
	}

	[Fact]
	public void health_shows_by_band_and_regenerates () {
		game();
		// 150 falls in the health3 band, and 5.1 s of regeneration brings it to 160.
		HudDisplay.p_health = 150;
		Host.step();
		Assert.Equal("health3", hud.health.texture.name);
		frames(5.1f);
		Assert.Equal(160, HudDisplay.p_health);
	}

	[Fact]
	public void a_pickup_appears_spins_equips_and_leaves () {
		game();
		frames(35);
		var s = pickup;
		Assert.False(s.IsCycleActive);
		Assert.True(s.use.enabled);
		var angle = s.spawn_obj.transform.eulerAngles.y;
		Host.step();
		// The pickup spins 0.8 degrees each step.
		Assert.Equal(angle + 0.8f, s.spawn_obj.transform.eulerAngles.y, 2);
		var type = s.rand;
		hold("use");
		Assert.Equal(type, HudDisplay.gun_type);
		Assert.Equal(type == 1 ? "pistol" : "ar", hud.gun.texture.name);
		Host.step();
		Assert.False(s.use.enabled);
		// After equipping, the cycle stays off through 35 s and is active again 20.1 s later.
		frames(35);
		Assert.False(s.IsCycleActive);
		frames(20.1f);
		Assert.True(s.IsCycleActive);
		Assert.False(s.use.enabled);
	}

	[Fact]
	public void a_laser_shot_follows_the_crosshair_and_kills () {
		game();
		equip(2, 14);
		var a = zombie(71, 138);
		// t_zombie starts at 1, so a kill counted once brings it to 0.
		zombie_init.t_zombie = 1;
		hold("fire");
		Assert.Contains(Host.objects, g => g.name == "laser");
		frames(1);
		Assert.True(a == null);
		Assert.Equal(10, HudDisplay.score);
		Assert.Equal(0, zombie_init.t_zombie);
		Assert.Contains(Host.objects, g => g.name == "poof");
		Assert.Contains("poof", heard);
		Assert.DoesNotContain(Host.objects, g => g.name == "laser");
		// A zombie shot dead while clawing is counted once, though its hand still meets the shot.
		var b = zombie(71, 128.9f);
		zombie_init.t_zombie = 1;
		frames(0.4f);
		b.z_health = 0;
		// The zombie is killed 0.4 s into its claw and then shot. Score ends at 20, not 30, and
		// t_zombie at 0, not -1.
		Host.step();
		hold("fire");
		Assert.Equal(20, HudDisplay.score);
		Assert.Equal(0, zombie_init.t_zombie);
	}

	[Fact]
	public void game_over_stops_time_and_retry_returns_to_the_menu () {
		game();
		HudDisplay.p_health = 0;
		Host.step();
		Assert.True(hud.gameover.enabled);
		Assert.True(hud.retry.enabled);
		Assert.False(hud.fire.enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("p_die", heard);
		// Retry is pressed with the mouse at its centre rather than a touch.
		Host.mouse = true;
		Host.mouse_position = centre("retry");
		Host.step();
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void the_hud_sound_button_mutes_and_saves () {
		game();
		hold("sound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		// Muted shows as a zero green channel. The 0.6 s gap comes before the second press, which
		// unmutes.
		Assert.Equal(0, hud.sound.color.g);
		frames(0.6f);
		hold("sound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void pause_saves_the_best_score_and_quitting_saves_prefs () {
		var file = Path.GetTempFileName();
		// Prefs go to a temp file; quitting writes the later score 50 as an h_score=50 line.
		Host.use_prefs(file);
		game();
		main_menu.h_score = 10;
		HudDisplay.score = 30;
		// Pausing saves 30 as the best because it beats the stored 10.
		Host.send_all("OnApplicationPause", true);
		Assert.Equal(30, PlayerPrefs.GetInt("h_score"));
		Assert.True(main_menu.pause);
		Assert.True(hud.igm.activeInHierarchy);
		Assert.False(hud.hud_obj.activeInHierarchy);
		HudDisplay.score = 50;
		Host.quit();
		Assert.Contains("h_score=50", File.ReadAllLines(file));
		File.Delete(file);
	}

	[Fact]
	public void the_hud_shows_the_score_and_the_saved_best () {
		// The best score stored before the menu loads shows in the game HUD reached through play.
		PlayerPrefs.SetInt("h_score", 40);
		Host.load(0);
		Host.step();
		click("play");
		Host.step();
		HudDisplay.score += 10;
		Host.step();
		Assert.Equal("Score - 10", hud.score_text.text);
		Assert.Equal("Highest - 40", hud.h_score_n_text.text);
	}

	[Fact]
	public void lamps_flicker_blood_goes_and_m_wipes_the_prefs () {
		game();
		frames(1);
		// One second in, lamp0 flickers between 1 and 2 and lamp1 is off 1.
		Assert.InRange(find("lamp0").GetComponent<Light>().intensity, 1, 2);
		Assert.NotEqual(1, find("lamp1").GetComponent<Light>().intensity);
		var b = (GameObject)Object.Instantiate(hud.blood, Vector3.zero, Quaternion.identity);
		// A blood object lasts past 4.9 s and is gone by 5.1 s.
		frames(4.9f);
		Assert.False(b == null);
		frames(0.2f);
		Assert.True(b == null);
		PlayerPrefs.SetInt("h_score", 5);
		// M deletes the prefs, so GetInt falls back to the -1 default.
		Host.keys.Add(KeyCode.M);
		Host.step();
		Assert.Equal(-1, PlayerPrefs.GetInt("h_score", -1));
	}

	[Fact]
	public void foot_steps_sound_one_at_a_time () {
		game();
		hud.StartCoroutine(hud.foot_steps());
		// A second start while a footstep runs plays nothing; 0.5 s later a new one plays.
		hud.StartCoroutine(hud.foot_steps());
		Assert.Single(heard, "f_step");
		frames(0.5f);
		hud.StartCoroutine(hud.foot_steps());
		Assert.Equal(2, heard.Count(n => n == "f_step"));
	}

	[Fact]
	public void health_bands_pick_the_image_and_the_red_overlay () {
		game();
		// Each row is health, image and overlay alpha: 181 gives health1, 180 gives health2, 80
		// gives alpha 0.05, and 0 gives health0 with no overlay. The overlay is enabled only when
		// alpha is above zero.
		foreach(var (health, image, alpha) in new[] { (200, 0, 0f), (181, 1, 0f), (180, 2, 0f), (100, 6, 0f), (80, 7, 0.05f), (41, 8, 0.1f), (40, 9, 0.15f), (1, 10, 0.2f), (0, 0, 0f) }) {
			HudDisplay.p_health = health;
			hud.set_damage();
			Assert.Equal("health" + image, hud.health.texture.name);
			Assert.Equal(alpha > 0, hud.damage.enabled);
			Assert.Equal(alpha, hud.damage.color.a);
		}
	}

	[Fact]
	public void weapon_tables_set_magazine_reserve_and_damage () {
		game();
		foreach(var (type, no, text) in new[] { (1, 0, "6/6"), (1, 9, "30/30"), (2, 12, "1500/150"), (2, 14, "300/50") }) {
			// StartCoroutine runs up to the first yield at once, so the count text is already set
			// when checked.
			hud.StartCoroutine(hud.switch_weapon(type, no));
			Assert.Equal(text, hud.b_count.text);
		}
		// Model 2 sets damage to 36 head and 24 body on the pistol, and 45 and 30 on the AR.
		foreach(var (type, no, head, body) in new[] { (1, 2, 36, 24), (2, 2, 45, 30) }) {
			equip(type, no);
			Assert.Equal(head, HudDisplay.damage_head);
			Assert.Equal(body, HudDisplay.damage_body);
			Assert.Equal(no, type == 1 ? HudDisplay.gun_h_no : HudDisplay.gun_ar_no);
		}
	}

	[Fact]
	public void wave_size_and_zombie_health_grow_with_level () {
		// The count reads the level before the wave raises it, the zombies' health after.
		foreach(var (level, least, most, h_least, h_most) in new[] { (7, 5, 6, 10, 14), (20, 9, 10, 15, 19), (40, 15, 19, 25, 34) }) {
			game(true);
			zombie_init.level = level;
			// rtime 90 lets the wave start within the next two steps. Health bounds use the level
			// after the raise, such as 50 + 10 × level up to 50 + 14 × level at 7.
			find("zombie_init").GetComponent<zombie_init>().rtime = 90;
			Host.step();
			Host.step();
			Assert.InRange(zombies.Length, least, most);
			Assert.Equal(210, HudDisplay.p_health_int);
			foreach(var a in zombies)
				Assert.InRange(a.z_health, 50 + h_least * zombie_init.level, 50 + h_most * zombie_init.level);
		}
	}

	[Fact]
	public void pickup_type_and_model_follow_the_level () {
		game();
		var s = pickup;
		foreach(var (level, pistols, ars) in new[] { (2, new[] { 1, 2 }, new[] { 0, 1 }), (12, new[] { 7, 8, 9 }, new[] { 4, 5, 6, 7, 8, 9 }), (30, new int[0], new[] { 10, 11, 12, 13, 14 }) })
			for(int i=0; i<20; i++) {
				zombie_init.level = level;
				s.IsCycleActive = true;
				s.r_time = 100;
				Host.step();
				Assert.False(s.IsCycleActive);
				Assert.Contains(s.rand_w, s.rand == 1 ? pistols : ars);
				Assert.True(s.spawn_obj.activeInHierarchy);
			}
		// Holding an AR with 100 reserve keeps the cycle active, so no pickup is placed.
		HudDisplay.gun_type = 2;
		HudDisplay.total_bullet = 100;
		s.IsCycleActive = true;
		s.r_time = 100;
		Host.step();
		Assert.True(s.IsCycleActive);
	}

	[Fact]
	public void a_zombie_from_the_side_reaches_the_player () {
		game();
		var a = zombie(79, 128);
		frames(15);
		// Starting at the side, x 79, the zombie gets within 1 of the player inside 15 s.
		Assert.True(a.dist <= 1);
	}

	[Fact]
	public void a_zombie_in_reach_claws_while_another_walks () {
		game();
		// The first zombie, in reach, starts on the same step as the second, further off.
		zombie(71, 128.9f, false);
		zombie(71, 140);
		frames(0.5f);
		Assert.True(HudDisplay.p_health < 200);
	}

	[Fact]
	public void zombie_hit4_can_be_heard () {
		game();
		var a = zombie(71, 140);
		// Health is reset to 1000 before each of 40 body hits, so the zombie never dies and the
		// hit clip is drawn 40 times.
		for(int i=0; i<40; i++) {
			a.z_health = 1000;
			hud.StartCoroutine(hud.call_hit(a.gameObject, "body"));
		}
		Assert.Contains("zombie_hit4", heard);
	}

	[Fact]
	public void the_fall_waits_for_the_death_clip_played () {
		attack a;
		var seed = 0;
		// Tries seeds until the death clip is zombie_die1. Its fall is not heard by 1.5 s but is
		// by 2.3 s.
		do {
			game();
			Random.InitState(seed++);
			a = zombie(71, 140);
			a.z_health = 0;
			Host.step();
		} while(a.z_die_sound != a.zombie_die1);
		Host.heard.Clear();
		frames(1.5f);
		Assert.DoesNotContain("zombie_fall", heard);
		frames(0.8f);
		Assert.Contains("zombie_fall", heard);
	}
}
