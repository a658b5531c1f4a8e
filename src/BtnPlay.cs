/*
 * Clicking starts the Loading coroutine that loads the GamePlay scene.
 */
using UnityEngine;

public class BtnPlay : MonoBehaviour
{
	public Loading loading;
	
	void OnClick()
	{
		StartCoroutine (loading.LoadIn("GamePlay"));
	}
}
