/*
 * Language selection screen. Buttons named after languages are found by tag under parent and
 * marked by coloring their BG image. Choosing one calls Localize.ChangeLanguage with the button's
 * name and refreshes the title text. selectedButton tracks the highlighted button and is first set
 * in Start from Localize.currentLanguage. The touch handlers raycast the UI at the pointer. The
 * static isDragging flag, set by StartDragging and cleared after a delay by EndDragging, keeps a
 * scroll gesture from highlighting or choosing a language.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
public class LanguagePage : MonoBehaviour {

	public GameObject parent;
	public Color pressedColor, normalColor;

	GameObject[] buttons;
	GameObject selectedButton;
    public static bool isDragging = false;
    public Text languageTitle;
	// Use this for initialization

	void Awake()
	{
		// Collects only children tagged "UIMenuParent"; Start and ChangeLanguage treat their names
		// as language identifiers.
		buttons = GameBehaviour.FindGameObjectsWithTagInChild (parent, "UIMenuParent");
	
	}

	void Start () {
	
		for (int i = 0; i < buttons.Length; i++) {
			// A button's name must equal Localize.currentLanguage. selectedButton is dereferenced on
			// every change, so one button has to match.
			if (buttons [i].name == Localize.currentLanguage) {
				buttons[i].transform.Find("BG").GetComponent<Image>().color = pressedColor;
				selectedButton = buttons [i];
			}
		}
	}

    public void StartDragging()
    {
        isDragging = true;
        // A press that turns into a drag changes nothing, so its highlight goes.
        foreach (GameObject b in buttons)
            if (b != selectedButton) b.transform.Find("BG").GetComponent<Image>().color = normalColor;
    }
    public void EndDragging()
    {
        // Clearing the flag only after PV.WAIT_FOR_P2 means a touch-up handled right after the
        // drag ends still sees isDragging and is ignored.
        StartCoroutine(SetDragginToFalse());
    }

    IEnumerator SetDragginToFalse()
    {
        yield return PV.WAIT_FOR_P2;
        isDragging = false; 
    }
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseTouchDown()
    {
        if (Input.GetMouseButton(0))
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = Input.mousePosition;
            List<RaycastResult> result = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, result);
            foreach (RaycastResult item in result)
            {
                GameObject g = item.gameObject;
                // The hit is the tagged child, and its parent is the language button whose BG gets
                // colored. There is no early exit, so every matching hit is colored.
                if (g.tag == CONSTANT.TAG_MENU_UI && !isDragging)
                {
                    GameObject parent = g.transform.parent.gameObject;
                    parent.transform.Find("BG").GetComponent<Image>().color = pressedColor;
                }
            }
        }
    }

	public void ChangeLanguage(GameObject g)
	{
        // Needs selectedButton to be set, which Start does only when a button name matches
        // currentLanguage.
        selectedButton.transform.Find("BG").GetComponent<Image>().color = normalColor;
		g.transform.Find("BG").GetComponent<Image>().color = pressedColor;
        Debug.Log(g.name);
        selectedButton = g;
        Localize.Instance.ChangeLanguage(g.name);
        // The title is looked up under the literal key "language", the same as a field name in
        // Messages.
        languageTitle.text = Localize.Instance.GetTextValue("language");
	}

    void OnMouseTouchUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = Input.mousePosition;
            List<RaycastResult> result = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, result);
            foreach (RaycastResult item in result)
            {
                GameObject g = item.gameObject;
                if (g.tag == CONSTANT.TAG_MENU_UI && !isDragging)
                {
                    GameObject parent = g.transform.parent.gameObject;
                    selectedButton.transform.Find("BG").GetComponent<Image>().color = normalColor;
                    parent.transform.Find("BG").GetComponent<Image>().color = pressedColor;
                    Debug.Log(parent.name);
                    selectedButton = parent;
                    Localize.Instance.ChangeLanguage(parent.name);
                    languageTitle.text = Localize.Instance.GetTextValue("language");
                    // Only the first matching hit changes the language.
                    return;
                }
            }
        }
    }
}
