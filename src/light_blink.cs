/*
 * Flickers the attached light: after a random 0.1 to 0.5 seconds it sets a random intensity from 1
 * to 2 and draws the next interval.
 */
using UnityEngine;

[System.Serializable]
public class light_blink : MonoBehaviour {

	public Light target_light;
	public float r_time, wait_time;

	void Start () {
		target_light = GetComponent(typeof(Light)) as Light;
		wait_time = Random.Range(0.1f, 0.5f);
	
	}
	
	void Update () {
		r_time += Time.deltaTime;
		if(r_time > wait_time)
		{
			r_time = 0;
			wait_time = Random.Range(0.1f , 0.5f);
			target_light.intensity = Random.Range(1.0f,2.0f);
		}
	
	}
}
