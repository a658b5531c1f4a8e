/*
 * Fades a light from its starting intensity to finalIntensity over duration seconds, then destroys
 * the object if autodestruct is set. A positive delay keeps the light disabled until the delay
 * runs out.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class CFX_LightIntensityFade : MonoBehaviour {

	public float duration = 1.0f;
	public float delay = 0f;
	public float finalIntensity = 0f;
	
	float baseIntensity = 0f;
	
	public bool autodestruct = false;

	float lifetime = 0f;

	// Use this for initialization
	void Start () {
		baseIntensity = light.intensity;
		
		if (delay > 0)
			light.enabled = false;
			
	}
	
	// Update is called once per frame
	void Update () {
		if (delay > 0)  
		{ 
			delay -= Time.deltaTime; 
			if (delay <= 0) 
				light.enabled = true; 
		} 
		else 
		{ 
			// Example: with duration 1 and lifetime 0.5, intensity sits halfway between base and
			// final. Lifetime advances after the set, so the last value written may stop just
			// short of finalIntensity.
			if (lifetime / duration < 1) 
			{ 
				light.intensity = Mathf.Lerp(baseIntensity, finalIntensity, lifetime / duration); 
				lifetime += Time.deltaTime;
			} 
			else 
			{ 
				if (autodestruct)
					Destroy(gameObject); 
			}
		}
	}
}
