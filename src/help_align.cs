/*
 * Runs both the help pages and their left and right arrow buttons: Start lays pages help1–help5
 * out in a row, the arrows change a shared page index on click, and each arrow's Update eases
 * help_obj toward that page's stored offset.
 */
using UnityEngine;

public class help_align : MonoBehaviour {

	public float gap,width; 
	public GameObject help_obj;

	private SpriteRenderer sprite;

	/// <summary>
	/// Static, so every instance shares one page index; each Start resets it to 0.
	/// </summary>
	public static int pos;

	private Vector3[] end_pos;

	public AudioClip click;
	public Sprite left_normal,left_select,right_normal,right_select;

	public GameObject back;
	
	public Camera cam;


void Start () {
		
		pos = 0;



		end_pos = new Vector3[5];

		end_pos[0] = new Vector3(0,0,0);
		end_pos[1] = new Vector3(-7.4f,0,0);
		end_pos[2] = new Vector3(-14.8f,0,0);
		end_pos[3] = new Vector3(-22.2f,0,0);
		end_pos[4] = new Vector3(-29.6f,0,0);




		sprite = (SpriteRenderer) GetComponent (typeof(SpriteRenderer));

		gap = 2;

		if(name == "help1")
			transform.position =  new Vector3(0, 0, 0);
		  else	if(name == "help2")
			transform.position =  new Vector3(sprite.bounds.size.x + gap, 0, 0);
          else  if(name == "help3")
			transform.position =  new Vector3(sprite.bounds.size.x * 2 + gap*2, 0, 0);
          else  if(name == "help4")
			transform.position =  new Vector3(sprite.bounds.size.x * 3 + gap*3, 0, 0);
          else  if(name == "help5")
			transform.position =  new Vector3(sprite.bounds.size.x * 4 + gap*4, 0, 0);

}

void Update () {
		if(name == "left" || name == "right")
			if (pos >=0 && pos <= 4)
					help_obj.transform.position = Vector3.Lerp(help_obj.transform.position,end_pos[pos],0.1f);

}


public void OnMouseDown () {
	
	cam.GetComponent<AudioSource>().PlayOneShot(click);

	if(name == "left")
		{
			sprite.sprite = left_select;


			if (pos>0)
				pos-- ;

		}
	else if(name == "right")
		{
			sprite.sprite = right_select;
			
			if (pos<4)
					pos++ ;
			
				// The first step from page 0 to 1 while help is unseen stores the seen flag and
				// shows the back button.
				if (pos == 1 && GameController.help == 0)
				{	GameController.help = 1;
					
					PlayerPrefs.SetInt("help",1);
					
					
					back.SetActive(true );
				}

		} 

}


public void OnMouseUp () {
	
	
	if(name == "left")
		sprite.sprite = left_normal;
	else if(name == "right")
		sprite.sprite = right_normal;

	

}
}
