/*
 * Deactivates its object a random 3 or 4 seconds after each enable.
 */
using UnityEngine;

public class Star: MonoBehaviour {
	private float MAX_TIME;
	private float time;

	void OnEnable() {
		time = 0;
		MAX_TIME = Random.Range(3, 5);
	}

	void Update() {
		time += Time.deltaTime / 1f;

		if (time >= MAX_TIME) {
			gameObject.SetActive(false);
		}
	}
}
