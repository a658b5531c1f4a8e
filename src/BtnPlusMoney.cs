using UnityEngine;

public class BtnPlusMoney : MonoBehaviour
{
    public BtnShop btnShop;
    public UIDraggableCamera packagesPanel;
    public bool openShop = true;
    
    /// <summary>
    /// Scroll target for the money packages section of the shop list.
    /// </summary>
    float moneyPackagesPosition = 1000f;

    void OnClick()
    {
        if (openShop)
        {
            // When openShop is true, the shop is opened first, then scrolled to the packages.
            btnShop.OnClick();
        }
        packagesPanel.Scroll(moneyPackagesPosition);
        // Called by name after 0.1 seconds, so a method with that name must exist on this object.
        Invoke("AdjustPanelPosition", 0.1f);
        Camera.main.SendMessage("ClearItems");
        Camera.main.SendMessage("HideConnectHighscoreButton");
    }

    void AdjustPanelPosition()
    {
        // The scroll overshoots on purpose; the list's bounds stop it at its last section.
        packagesPanel.ConstrainToBounds(true);
    }
}
