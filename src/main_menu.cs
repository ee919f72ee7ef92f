using UnityEngine;

public class main_menu : MonoBehaviour {

	// 0 means sound on, 1 muted.
	public static int sound;
	public static bool pause;
	public static int h_score;

	void Start () {
		// HudDisplay saves both to PlayerPrefs; they are read back here.
		sound = PlayerPrefs.GetInt("sound",0);
		h_score = PlayerPrefs.GetInt("h_score",0);
		pause = false;
	}

	// The main menu's buttons and the help screen's back button act by their object's name.
	void OnMouseDown () {
		if(name == "play")
			Application.LoadLevel(1);
		else if(name == "help")
			Application.LoadLevel(2);
		else if(name == "back")
			Application.LoadLevel(0);
		else if(name == "sound_main_menu") {
			if(sound == 0)
				sound = 1;
			else
				sound = 0;
			PlayerPrefs.SetInt("sound",sound);
		}
	}
}
