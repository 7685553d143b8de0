using UnityEngine;

public class ScreenOverFlowChecker : MonoBehaviour {

    /// <summary>
    /// Both lifecycle methods are empty, so this component does nothing at runtime.
    /// </summary>
    void Start () {
    }

    // Update is called once per frame
    void Update () {
	
	}
}
