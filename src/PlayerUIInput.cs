using UnityEngine;

/// <summary>
/// Has no behavior; both callbacks are empty.
/// </summary>
public class PlayerUIInput : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
