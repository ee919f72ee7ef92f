/*
 * Places menu buttons relative to the camera's view at scene start: it takes the world-space
 * corners of the viewport at the near clip plane and positions the scene-specific buttons as
 * offsets from those extents.
 */
using UnityEngine;

public class button_align : MonoBehaviour {

	public GameObject sound_main_menu,help,back,left,right;

	private Vector3 min, max;
	public  Camera cam;

	void Start () {
		
		min = cam.ViewportToWorldPoint(new Vector3(0,0,cam.nearClipPlane));
		 max = cam.ViewportToWorldPoint( new Vector3(1,1,cam.nearClipPlane));
		
		// Scene index 0 positions the sound and help buttons, scene 2 the back, left and right
		// buttons; other scenes move nothing, and the fields they do not use may stay unassigned.
		if (Application.loadedLevel == 0)
		{		 
			sound_main_menu.transform.localPosition = new Vector3(Mathf.Abs(min.x) - Mathf.Abs(max.x) * 0.01f , Mathf.Abs(min.y) - Mathf.Abs(max.y) * 0.0015f, Mathf.Abs(min.z) - Mathf.Abs(min.z) * 0.0045f);

					
			help.transform.localPosition = new Vector3(Mathf.Abs(min.x) - Mathf.Abs(max.x) * 0.01f , Mathf.Abs(min.y) - Mathf.Abs(max.y) * 0.0015f , Mathf.Abs(min.z) + Mathf.Abs(min.z) * 0.0061f);
	

		}
		if (Application.loadedLevel == 2)
		{
				
				back.transform.localPosition 	= new Vector3(-(Mathf.Abs(min.x) + Mathf.Abs(max.x) * 2.5f) , Mathf.Abs(min.y) + Mathf.Abs(max.y) * 0.9f , -(Mathf.Abs(min.z) - Mathf.Abs(min.z) * 0.3f));
			
				left.transform.localPosition 	= new Vector3(-(Mathf.Abs(min.x) + Mathf.Abs(max.x) * 0.03f) , -(Mathf.Abs(min.y) + Mathf.Abs(max.y) * 11f) , -(Mathf.Abs(min.z) - Mathf.Abs(min.z) * 0.18f));
				
				right.transform.localPosition 	= new Vector3(Mathf.Abs(min.x) + Mathf.Abs(max.x) * 0.05f , -(Mathf.Abs(min.y) + Mathf.Abs(max.y) * 11f) , -(Mathf.Abs(min.z) - Mathf.Abs(min.z) * 0.18f));

		}
		
		

	}
	
	
	void Update () {

	}
}
