using UnityEngine;

public class GameController : MonoBehaviour {

	public static int help;
	public static float[] rand_no;

	// Made in Awake, so zombie_start's Start finds them.
	void Awake () {
		// help_align saves 1 once the help pages have been seen.
		help = PlayerPrefs.GetInt("help",0);

		// One random start value for each numbered menu zombie (tags "1" to "3").
		rand_no = new float[3];
		for(int i=0; i<rand_no.Length; i++)
			rand_no[i] = Random.Range(0.0f,1.0f);
	}
}
