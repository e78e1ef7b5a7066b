using UnityEngine;

/// <summary>
/// Has no behavior; both callbacks are empty.
/// </summary>
public class SaveTime : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	void Update () {
	
	}
}
