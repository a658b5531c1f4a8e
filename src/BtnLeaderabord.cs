/*
 * Start destroys the button's GameObject at once; OnClick, if reached, asks the shared instance
 * for leaderboards.
 */
using UnityEngine;

public class BtnLeaderabord : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject);
    }

    void OnClick()
    {
        GameCenter.instance.GetLeaderBoards();
    }
}
