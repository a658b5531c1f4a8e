/*
 * Stores the object's layer and the child trail's transform at Awake, and hides the trail's child
 * named gas when the object is tagged Bomb. Fade tweens the colour to transparent over half a
 * second.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletTimeFX : MonoBehaviour 
{
	public GameObject trailEffect;
	public List<GameObject> bulletEffect = new List<GameObject>();
	public int layer;
	public bool inFormation = false;
	public bool isGroup = false;
	public Transform trail;
	public Transform tmpTrail;

	void Awake()
	{
		layer = gameObject.layer;
		TrailRenderer tr = GetComponentInChildren<TrailRenderer>();
		if(tr!=null)
		{
			trail = tr.transform;
			if(tag == "Bomb")
			{
				tr.transform.Find("gas").gameObject.active = false;
			}
		}
		
	}
	
	public void Fade()
	{
		iTween.ColorTo(gameObject,new Color(1,1,1,0),.5f);
	}
	
	void OnDestroy()
	{
		if(gameObject.tag == "FX") {
			return;
		}
		
		// Unless the object is tagged FX, destroying it also destroys every object in bulletEffect
		// and leaves an empty list.
		foreach (GameObject go in bulletEffect)
		{
			Destroy(go);
		}
		
		bulletEffect = new List<GameObject>();
	}
}
