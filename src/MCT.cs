/*
 * Starts a head clip on PLAYER011 and a body clip on PLAYER012 at the same morph index, and
 * returns the length that PLAYER011's SetMorph reports.
 */
using UnityEngine;

public class MCT : MonoBehaviour {
	
	public float Play(string animName,int morphIndex)
	{
		PLAYER011.SetAnimation("n2s2mdl3magolo_head");
		PLAYER012.SetAnimation("n2s2mdl3magolo_body");
		PLAYER012.SetMorph(morphIndex);
		float length = PLAYER011.SetMorph(morphIndex);
	
		return length;
	}

	public float Play(string animNameHead,string animNameBody,int morphIndex)
	{
		PLAYER011.SetAnimation(animNameHead);
		PLAYER012.SetAnimation(animNameBody);
		PLAYER012.SetMorph(morphIndex);
		float length = PLAYER011.SetMorph(morphIndex);
	
		return length;
	}
}
