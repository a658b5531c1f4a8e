/*
 * Under the AD_REMOVAL business model, Start immediately destroys every object listed in
 * objectsToDestroy.
 */
using UnityEngine;

public class NotInPremium : MonoBehaviour 
{
	public GameObject[] objectsToDestroy;

	void Start()
	{
		if(Constants.businessModel == Constants.BUSINESS_MODEL.AD_REMOVAL)
		{
			foreach (GameObject go in objectsToDestroy) 
			{
				DestroyImmediate(go);
			}
		}
	}
}
