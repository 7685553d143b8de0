/*
 * Each frame, unless paused or blocked by the flags, a press marks the cell to collapse and a
 * release fires it.
 */
using UnityEngine;

public class Control : MonoBehaviour
{
	private bool isFired;

	private void Update ()
	{
		if (GlobalData.isInPause || !GlobalData.isInGamePlay || !GlobalData.allowToClick || Tutorial.isHidden) {
			return;
		}
		if (Input.GetMouseButtonDown(0) && GlobalData.isInGamePlay) {
			GlobalData.willCollapse = true;

		}

		if (Input.GetMouseButtonUp(0)) {
			Tutorial.doPause = false;
			Manage.Instance.circleCell.Fire();
		}
	}
}
