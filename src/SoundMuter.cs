/*
 * Each frame maps main_menu.sound to global listener volume: 0 gives full volume, 1 mutes, and
 * other values leave it unchanged.
 */
using UnityEngine;

[System.Serializable]
public class SoundMuter : MonoBehaviour {

	void  Start (){
	
	}
	
	void  Update (){
		if(main_menu.sound == 0) {
			AudioListener.volume = 1.0f;
		}
		else if(main_menu.sound == 1) {
			AudioListener.volume = 0;
		}
	}
}
