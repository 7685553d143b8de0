/*
 * In Start, sets this object's Text to the entry keyed by the GameObject's name, if a Localize
 * instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILocalization : MonoBehaviour
{
    private void Start()
    {
        if (Localize.Instance != null)
        {
            gameObject.GetComponent<Text>().text = Localize.Instance.GetTextValue(gameObject.name);
        }
    }
}
