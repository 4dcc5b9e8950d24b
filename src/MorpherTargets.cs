/*
 * Play(index) starts audio clip aclips[index] and the Animation on sliders[index]. Update then
 * copies each child slider's local y into a blend shape weight, one shape per child in order, on
 * even frames until the clip's length has elapsed. After that it zeros those weights, stops
 * PLAYER011 and PLAYER012, and sets IsDone.
 */
using UnityEngine;
using EllaTia;

public class MorpherTargets : MonoBehaviour {
	public SkinnedMeshRenderer skinnedMesh;
	public AudioClip[] aclips;
	public Transform[] sliders;

	bool play;
	bool run;
	float t;
	float dtime;
	int index;

	bool _isDone = false;
	public bool IsDone
	{	
		get{return _isDone;}
		set{_isDone = value;}
	}

	void Start () 
	{
	
	}
	

	void Update () 
	{
		if(!play) return;

		if(run)
		{
			if(t < aclips[index].length)
			{	
				if(Time.frameCount % 2 == 0)
				{
					int i=0;
					foreach(Transform slider in sliders[index])
						skinnedMesh.SetBlendShapeWeight(i++,slider.localPosition.y);
				}

				t = Time.time - dtime;
			}
			else
			{
				IsDone = true;
				int j=0;
				foreach(Transform slider in sliders[index])
					skinnedMesh.SetBlendShapeWeight(j++,0);		
				
				PLAYER011.StopAnimation();
				PLAYER012.StopAnimation();

				play = false;
			}
		}
	}
	
	public float Play(int index)
	{
		_isDone = false;
		this.index = index;
		t = 0;
		dtime = Time.time;
		run = true;
		play = true;
		sliders[this.index].GetComponent<Animation>().Play();
		Game.Sound2D(aclips[this.index],1,1);

		// The clip length lets callers wait as long as the sound plays.
		return aclips[this.index].length;
	}
}
