/*
 * Collects the tagged child buttons in Awake. On disable, it sets each button's bg and icon alpha
 * to zero, so the next fade-in starts from transparent.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * Set buttons UI same level
 */
public class UIButtons : MonoBehaviour
{
    GameObject[] buttons;

    void Awake()
    {
        buttons = GameBehaviour.FindGameObjectsWithTagInChild(gameObject, CONSTANT.TAG_MENU_UI);
    }

    void OnDisable()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<UIContent>().bg.color = Colors.Alpha(buttons[i].GetComponent<UIContent>().bg.color, 0);
            buttons[i].GetComponent<UIContent>().icon.color = Colors.Alpha(buttons[i].GetComponent<UIContent>().icon.color, 0);
        }
    }
}
