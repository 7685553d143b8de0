/*
 * Keeps one persistent object that fades a full-screen image between scenes and handles the Escape
 * key. LoadLevel fades to opaque, waits out the fade and then loads; each newly loaded scene fades
 * back out. Escape pauses gameplay or steps back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Navigation : MonoBehaviour {
	//Singleton
	public static Navigation Instance;
	public Image loadingPanel;
	public float fadeSpeed = 0.8f;
	/// <summary>
	/// Starts opaque and fading out, so the first scene fades in.
	/// </summary>
	float alpha = 1f;
	int fadeDir = -1;


	#region Init
	void Awake() {
		if (Instance == null) {
		
			DontDestroyOnLoad (gameObject);
			Init ();
		} else {
		
			Destroy (gameObject);
		}
	}
	void Init() {
	
		Instance = this;
	}
	#endregion
	
	#region Load Level
	public void LoadLevel(string levelName) {
	
		StartCoroutine (Load (levelName));
	}
	IEnumerator Load(string levelName) {
	
		// Waits 1/fadeSpeed seconds, the time alpha needs to go from 0 to 1; at 0.8 that is 1.25
		// seconds.
		yield return new WaitForSeconds (BeginFade (1));
		Application.LoadLevel (levelName);
	}
	#endregion
	
	#region Fade
	public float BeginFade(int direction) {

		fadeDir = direction;
		return (1 / fadeSpeed);
	}

	void OnLevelWasLoaded() {
	
		BeginFade (-1);
	}
	#endregion

	void Update() {

		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		loadingPanel.color = new Color (loadingPanel.color.r, loadingPanel.color.g, loadingPanel.color.b, alpha);

		// Escape is ignored unless timeScale is exactly 1.
		if (Input.GetKeyUp (KeyCode.Escape) && Time.timeScale == 1) {
			if(GlobalData.isInGamePlay) {

				Manage.Instance.DoPause();
			}
			else {
				Back();
			}
		}
	}

	public void Back() {
		if(ContextMenu.Instance) {

			ContextMenu.Instance.Back();
		}
		else {

			LoadLevel(CONSTANT.SCENE_GAME_PLAY);
		}
	}

	void OnApplicationPause() {
	
		if(GlobalData.isInGamePlay) {
			
			Manage.Instance.DoPause();
		}
	}
}
