/*
 * Cross-fades two groups of child objects. Init gives every renderer in them a transparent shader,
 * hides groupoBueno, activates both groups and starts IWait. IWait turns on play, so Update raises
 * groupoBueno's alpha and lowers groupoMalo's each frame; after five seconds it deactivates
 * groupoMalo.
 */
using UnityEngine;
using System.Collections;
using EllaTia;

public class EventoVacas : MonoBehaviour
{
	public Transform groupoBueno;
	public Transform groupoMalo;
	
	private bool play;
	private Color colorA;
	private Color colorB;
	private float alpha1;
	private float alpha2 = 1f;
	
	// Use this for initialization
	void Start()
	{		
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if(!play) return;
		// Alpha moves by 4 per second, so each fade finishes in 0.25 s; afterwards Update keeps
		// writing the clamped values, always in grey 0.588.
		alpha1 += 4f * Time.deltaTime;
		alpha1 = Mathf.Clamp01(alpha1);
		// foreach over a Transform visits only direct children, so deeper descendants are not
		// faded.
		foreach(Transform g in groupoBueno){
			if(g.renderer){
				g.renderer.material.color = new Color(0.588f, 0.588f, 0.588f, alpha1);
			}
		}
		
		alpha2 -= 4f * Time.deltaTime;
		alpha2 = Mathf.Clamp01(alpha2);		
		foreach(Transform p in groupoMalo){
			if(p.renderer){
				p.renderer.material.color = new Color(0.588f, 0.588f, 0.588f, alpha2);
			}
		}
	}
	
	public void Init()
	{
		foreach(Transform g in groupoBueno){
			if(g.renderer){
				g.renderer.material.shader = Shader.Find ("Transparent/Diffuse");
				var color = g.renderer.material.color;
				g.renderer.material.color = new Color(color.r,color.g,color.b,0);
			}
		}		
		
		foreach(Transform p in groupoMalo){
			if(p.renderer){
				p.renderer.material.shader = Shader.Find ("Transparent/Diffuse");
				var color = p.renderer.material.color;
				p.renderer.material.color = new Color(color.r,color.g,color.b,color.a);
			}
		}

		groupoBueno.gameObject.SetActive(true);
		groupoMalo.gameObject.SetActive(true);
		StartCoroutine(IWait());
	}
	
	IEnumerator IWait()
	{
		play = true;
		yield return new WaitForSeconds(5f);
		
		groupoMalo.gameObject.SetActive(false);
	}
}
