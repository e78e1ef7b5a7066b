/*
 * Asks AdManager to play its banner every frame once AdManager exists.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class PlayBanner : MonoBehaviour {
    void Start() {
    }
    void Update() {
		if (AdManager.Instance != null)
		{
            AdManager.Instance.PlayBanner();
		}
	}
}
