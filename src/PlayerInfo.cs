/*
 * Holds UI references for one character entry; Select asks PurchaseManager to deselect all, then
 * select this entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfo : MonoBehaviour {

    public Image bg;
    public Image characterImage;
    public GameObject price;
    public GameObject locker;

    public void Select()
    {
        PurchaseManager.Insatnce.DeselectAll();
        PurchaseManager.Insatnce.Select(this);
    }
}
