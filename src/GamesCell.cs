/*
 * A component that carries one public url string on its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamesCell : MonoBehaviour{

    public string url;
}
