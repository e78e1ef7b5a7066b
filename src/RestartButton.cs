/*
 * Wires this button's click to load the scene named Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class RestartButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    GetComponent<Button>().onClick.AddListener(() => SceneManager.LoadScene("Menu"));
	}
}
