/*
 * Holds a power-up's level and plays its pickup feedback. Awake finds Main on the main camera and
 * the shared txtPowerUp object by name. PowerUpEffect spawns the effect and Main's combo effect,
 * then labels and animates the text at the object's screen position.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{	
	public int level;
	public float[] levelData;
	public Transform effect;
	public GameObject txtPowerUp;
	public string powerUpName;
	public Main main;
	public int[] frequenceLevel;
	
	public bool inUse = false;

	void Awake()
	{
		main = Camera.main.GetComponent<Main>();
		txtPowerUp = GameObject.Find("txtPowerUp");
	}
	
	/// <summary>
	/// Counts the thresholds that level reaches. With thresholds {2,5,8} and level 5, the result is
	/// 2.
	/// </summary>
	public int GetFrequence()
	{
		int idx = 0;
		for(int i =0;i<frequenceLevel.Length;i++)
		{
			if(level>=frequenceLevel[i])
			{
				idx++;
			}
		}
		return idx;
	}
	
	public void Reset()
	{
		inUse = false;
		// Clears inUse, then sends Restart to the components on this GameObject.
		SendMessage("Restart");
	}
	
	public void PowerUpEffect()
	{	
		Transform tmpEffect = Instantiate(effect,transform.position,Quaternion.identity) as Transform;
		Instantiate(main.comboFX,transform.position,Quaternion.identity);
		foreach(Renderer r in tmpEffect.GetComponentsInChildren<Renderer>())
		{
			r.material.mainTexture = renderer.material.mainTexture;
		}

		// The reciprocals turn pixel coordinates into 0–1 screen fractions for relativeOffset.
		float scrX = 1f/Screen.width;
		float scrY = 1f/Screen.height;
		
		Localization l = Localization.instance;
		
		txtPowerUp.transform.Find("Name").GetComponent<UILabel>().text = l.Get(powerUpName).ToUpper();
		
		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		txtPowerUp.transform.localScale = new Vector3(6,6,6); 
		txtPowerUp.GetComponent<UIAnchor>().relativeOffset = new Vector2(pos.x *scrX ,pos.y *scrY);
		
		// Fades the text in over 0.25 s and, after a 1 s delay, out over 0.25 s. Meanwhile the
		// scale bounces from 6 down to 1.
		iTween.ValueTo(txtPowerUp,iTween.Hash("from",0f,"to",1f,"time",0.25,"onupdate","AlphaMult","onupdatetarget",txtPowerUp));
		
		iTween.ValueTo(txtPowerUp,iTween.Hash("from",1f,"to",0f,"time",0.25,"delay",1f,"onupdate","AlphaMult","onupdatetarget",txtPowerUp));
		iTween.ScaleTo(txtPowerUp,iTween.Hash("x",1f,"y",1f,"time",0.25f,"easetype",iTween.EaseType.easeOutBounce));
	}
}
