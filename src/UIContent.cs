using UnityEngine;
using UnityEngine.UI;

/**
 * Every UI contains these common stuff
 */
public class UIContent : MonoBehaviour
{
    /// <summary>
    /// Every UIMenu-tagged child needs this component; the fades read bg and icon from it.
    /// </summary>
    public Image bg, icon;
}
