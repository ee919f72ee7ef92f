using UnityEngine;

[System.Serializable]
public class SoundMuter : MonoBehaviour {

	void  Start (){
	
	}
	
	void  Update (){
		// Sound 0 means on and 1 means muted; any other value leaves the volume as it is.
		if(GameController.sound == 0) {
			AudioListener.volume = 1.0f;
		}
		else if(GameController.sound == 1) {
			AudioListener.volume = 0;
		}
	}
}
