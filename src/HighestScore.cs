using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows the stored best score every frame; it only reads PlayerPrefs and never writes.
/// </summary>
public class HighestScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	private int GetHighestScore()
	{
		if (PlayerPrefs.HasKey(highestScoreKey))
		{
			return PlayerPrefs.GetInt(highestScoreKey);
		}
		else
		{
			// No saved key yet means no game has finished, so zero is shown.
			return 0;
		}
	}
	string highestScoreKey = "HighestScore";
	// Update is called once per frame
	void Update ()
	{
		GetComponent<Text>().text = "最高分:" + GetHighestScore();

	}
}
