using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// Has no behavior; both callbacks are empty.
/// </summary>
public class UI_GetLifeAds : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
