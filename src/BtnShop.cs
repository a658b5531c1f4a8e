/*
 * Opens the shop and hides the post-match panel; BtnPlusMoney also calls OnClick directly. It
 * makes every shop widget fully opaque, activates the shop, shows the stored coins and enables the
 * shop camera and list.
 */
using UnityEngine;

public class BtnShop : MonoBehaviour
{
	public Transform parent;
	public Transform shop;
	Main main;
	
	public UICamera shopCamera;
	public UIDraggableCamera shopDraggableCamera;
	public GameObject shopList;
	
	void Start()
	{
		main = Camera.main.GetComponent<Main>();
	}
	
	public void OnClick()
	{
		if (main.menuClicked) {
			return;
		}
		
		// The true arguments reach inactive children too, so widgets inside the still-inactive
		// shop get alpha 1 before it is switched on.
		UpdateAlphaShop(1);

		// menuClicked is set here and cleared again inside FinishPostMatch, so it blocks other
		// buttons only during this call, while shopOpen stays true.
		main.menuClicked = true;
		main.shopOpen = true;

		iTween.Stop(Camera.main.gameObject);

		shop.gameObject.SetActiveRecursively(true);
		
		FinishPostMatch();
		
		// GameObject.Find matches active objects by name; the label shows the stored coin total as
		// text.
		GameObject.Find("PlayerMoneyShop").GetComponent<UILabel>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

		shopCamera.cachedCamera.enabled = true;
		shopCamera.enabled = true;
		
		shopList.SetActiveRecursively(true);
		
		shopDraggableCamera.Scroll(0.1f);
	}
	
	/// <summary>
	/// Sends ClearItems and HideConnectHighscoreButton to the main camera's object, releases
	/// menuClicked and deactivates the post-match parent.
	/// </summary>
	void FinishPostMatch()
	{
		Camera.main.SendMessage("ClearItems");
		Camera.main.SendMessage("HideConnectHighscoreButton");

		main.menuClicked = false;
		
		parent.gameObject.SetActiveRecursively(false);
	}
	
	void UpdateAlphaPostMatch(float a)
	{
		UILabel[] postMatchParentLabelChildren = parent.gameObject.GetComponentsInChildren<UILabel> ();
		foreach(UILabel label in postMatchParentLabelChildren)
		{
			label.alpha = a;
		}
		
		UISlicedSprite[] postMatchParentSlicedSpriteChildren = parent.gameObject.GetComponentsInChildren<UISlicedSprite> ();
		foreach(UISlicedSprite sprite in postMatchParentSlicedSpriteChildren)
		{
			sprite.alpha = a;
		}
		
		UISprite[] postMatchParentSpriteChildren = parent.gameObject.GetComponentsInChildren<UISprite> ();
		foreach(UISprite sprite in postMatchParentSpriteChildren)
		{
			sprite.alpha = a;
		}
	}

	void UpdateAlphaShop(float a)
	{
		UILabel[] mainShopLabelChildren = shop.gameObject.GetComponentsInChildren<UILabel> (true);
		foreach(UILabel label in mainShopLabelChildren)
		{
			label.alpha = a;
		}
		
		UISlicedSprite[] mainShopSlicedSpriteChildren = shop.gameObject.GetComponentsInChildren<UISlicedSprite> (true);
		foreach(UISlicedSprite sprite in mainShopSlicedSpriteChildren)
		{
			sprite.alpha = a;
		}
		
		UISprite[] mainShopSpriteChildren = shop.gameObject.GetComponentsInChildren<UISprite> (true);
		foreach(UISprite sprite in mainShopSpriteChildren)
		{
			sprite.alpha = a;
		}
	}
}
