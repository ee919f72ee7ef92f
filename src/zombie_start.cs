/*
 * Sets the Animator's start float from GameController.rand_no, using this object's tag parsed as a
 * one-based index, so the tag must be a number.
 */
using UnityEngine;

[System.Serializable]
public class zombie_start : MonoBehaviour {

	public Animator z_anim;
	public int anim_no;

	void  Start (){
		
		z_anim = GetComponent(typeof(Animator)) as Animator;

		anim_no = int.Parse(tag);

		z_anim.SetFloat("start", GameController.rand_no[anim_no-1]);
	}
	
	void  Update (){
		
	}
}
