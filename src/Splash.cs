/*
 * Shows the splash for three seconds, then loads the scene named in nextLevl. Awake writes an
 * Energy value of 15 to PlayerPrefs only when the key does not exist yet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

    // Use this for initialization
    public string nextLevl = "Menu";
	void Start () {
       Invoke("LoadMain", 3);
	}
    void Awake()
    {
        InitData();
    }
    void InitData()
    {
        if (!PlayerPrefs.HasKey("Energy"))
        {
            PlayerPrefs.SetInt("Energy", 15);
        }
    }
    void LoadMain()
    {
        SceneManager.LoadScene(nextLevl);
    }
    void Update () {
	
	}
}
