/*
 * Runs the first-play tutorial. Enabling it flags the tutorial, blocks clicks and slides the
 * label, then the button, into view. Update keeps the tutorial cell rotated with the circle cell
 * and allows clicks, with the hand shown, only while that cell overlaps the first circle's last
 * empty cell. HideUI slides both out, clears the flags, deactivates the tutorial and restores
 * clicking.
 */
using System.Collections;
using UnityEngine;

public class Tutorial: MonoBehaviour {
	public GameObject UITutorialParent;
	public GameObject UIButton;
	public GameObject UILabel;
	public GameObject UIHand;
	public GameObject tutorialCell;
	public SpriteRenderer tutorialCellSprite;
	public static bool isHidden;
	public static bool doPause = false;

	void OnEnable() {
		GlobalData.isInTutorial = true;

		StartCoroutine(ShowUI());
		GlobalData.allowToClick = false;
	}

	private IEnumerator ShowUI() {
		UITutorialParent.SetActive(true);

		StartCoroutine(Action.Move(UILabel, PV.VECTOR_0_430_0, 0.2f));
		// Each element moves to the first target, then to the second after the wait, so the label
		// finishes before the button moves.
		yield return PV.WAIT_FOR_P2;
		StartCoroutine(Action.Move(UILabel, PV.VECTOR_0, 0.2f));

		StartCoroutine(Action.Move(UIButton, PV.VECTOR_0_430_0, 0.2f));
		yield return PV.WAIT_FOR_P2;
		StartCoroutine(Action.Move(UIButton, PV.VECTOR_0, 0.2f));

		Buttons.isClickable = true;
	}

	public IEnumerator HideUI() {
		isHidden = true;

		StartCoroutine(Action.Move(UILabel, PV.VECTOR_0_430_0, 0.2f));
		yield return PV.WAIT_FOR_P2;
		StartCoroutine(Action.Move(UILabel, PV.VECTOR_0_900_0, 0.2f));

		StartCoroutine(Action.Move(UIButton, PV.VECTOR_0_430_0, 0.2f));
		yield return PV.WAIT_FOR_P2;
		StartCoroutine(Action.Move(UIButton, PV.VECTOR_0_900_0, 0.2f));

		GlobalData.isInTutorial = false;
		doPause = false;

		yield return PV.WAIT_FOR_P2;
		UITutorialParent.SetActive(false);

		Manage.Instance.tutorial.SetActive(false);
		GlobalData.allowToClick = true;

		isHidden = false;
	}

	void Update() {
		if (Manage.Instance.firstCircle != null && GlobalData.isInTutorial) {
			tutorialCell.transform.rotation = Manage.Instance.circleCell.gameObject.transform.rotation;

			Debug.Log(doPause);
			if (SpriteCollider.IsCollision(tutorialCellSprite, Manage.Instance.firstCircle.lastEmptyCell.GetComponent<SpriteRenderer>())) {
				// doPause latches the overlap, so the hand and click permission are set once per
				// entry; leaving the overlap clears it.
				if (!doPause) {
					UIHand.SetActive(true);
					GlobalData.allowToClick = true;

					doPause = true;
				}
			} else {
				UIHand.SetActive(false);
				GlobalData.allowToClick = false;
				doPause = false;
			}
		}
	}

	static public void CheckToShowTutorialForFirstTime() {
		// An unset key reads as 0, so only the first call shows the tutorial.
		if (PlayerPrefs.GetInt(CONSTANT.KEY_IS_TUTORIAL_SHOWN) == 0) {
			Manage.Instance.tutorial.SetActive(true);
			PlayerPrefs.SetInt(CONSTANT.KEY_IS_TUTORIAL_SHOWN, 1);
		}
	}
}
