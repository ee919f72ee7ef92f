using UnityEngine;

public class blood : MonoBehaviour {

	


	// Use this for initialization
	void Start () {

		// Blood effects clean themselves up after 5 seconds.
		Destroy(gameObject,5);
	}
	
	// Update is called once per frame
	void Update () {
		
	}



}
