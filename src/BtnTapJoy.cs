/*
 * Each click asks the shared TapJoy instance to show its offer wall.
 */
using UnityEngine;

public class BtnTapJoy : MonoBehaviour 
{
	void OnClick()
	{
		TapJoy.instance.ShowOfferWall();
	}
}
