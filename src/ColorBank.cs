/*
 * Keeps palettes of colors, picks one palette at random as the shared current palette, and hands
 * out random colors that differ from the previous pick. Awake fills the palette list and chooses a
 * palette only for the first instance. ChangeColor fades the camera background toward slot 0 of
 * the current palette, while GetColor and GetBlinkColor draw from slot 1 upward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class ColorBank : MonoBehaviour
{
	public static ColorBank Instance;
	public Color[] colors1;
	public Color[] colors2;
	public Color[] colors3;
	public Color[] colors4;
	public Color[] blinkColors;

	public List<Color[]> availableColorsList = new List<Color[]>();
	/// <summary>
	/// Static so that the static ChangeColor can read it without an instance; only SetColor assigns
	/// it.
	/// </summary>
	public static Color[] currentColors;

	private int lastUsedColorsIndex;
	private int lastUsedColorSetIndex;
	private int lastUsedBlinkColor;

	void Awake () {
		Init();
	}

	private void Init () {
		if (Instance == null) {
			availableColorsList.Add(colors1);
			availableColorsList.Add(colors2);
			availableColorsList.Add(colors3);
			availableColorsList.Add(colors4);
			SetColor();
			Instance = this;
		}
	}

	public Color GetColor(Color[] colors) {
		// The integer Range excludes its upper bound, so a 5-color array yields 1 to 4, and slot 0
		// is left for the background.
		int coloridx = UnityEngine.Random.Range(1, colors.Length);
		while (coloridx == lastUsedColorsIndex) {
			coloridx = UnityEngine.Random.Range(1, colors.Length);
		}
		lastUsedColorsIndex = coloridx;
		return colors[coloridx];
	}

	public Color GetBlinkColor () {
		int blinkColorIdx = UnityEngine.Random.Range(1, blinkColors.Length);
		while (blinkColorIdx == lastUsedBlinkColor) {
			blinkColorIdx = UnityEngine.Random.Range(1, blinkColors.Length);
		}
		lastUsedBlinkColor = blinkColorIdx;

		return blinkColors[blinkColorIdx];
	}

	public void SetColor () {
		int randomColorSet = UnityEngine.Random.Range(0, availableColorsList.Count);
		while (randomColorSet == lastUsedColorSetIndex) {
			randomColorSet = UnityEngine.Random.Range(0, availableColorsList.Count);
		}
		currentColors = availableColorsList[randomColorSet];
		lastUsedColorSetIndex = randomColorSet;
	}

	public static IEnumerator ChangeColor () {
		float time = 0f;

		while (time < 1f) {
			time += (Time.deltaTime / 1f);
			Manage.Instance.coreCamera.backgroundColor = Color.Lerp(Manage.Instance.coreCamera.backgroundColor, currentColors[0], time);
			yield return null;
		}
	}
}
