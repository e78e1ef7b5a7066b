using UnityEngine;

/// <summary>
/// Moves the camera vertically when the watched object leaves the band between B1 (lower edge) and
/// B2 (upper edge).
/// </summary>
public class CameraFollow : MonoBehaviour {
    public Transform B1;
    public Transform B2;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        Transform watchItem = null;
        // Running follows the Player, Die follows the "Rip" marker, and GameOver freezes the
        // camera.
        if (Manager.Instance.gameState == Manager.GameState.Running)
        {
            watchItem = FindObjectOfType<Player>().transform;
        }else if(Manager.Instance.gameState == Manager.GameState.Die)
        {
            GameObject rip = GameObject.Find("Rip");
            if(rip == null)
            {
                // The grave marker may not be spawned yet, so the camera waits for it.
                return;
            }
            watchItem = rip.transform;
        }
        else if (Manager.Instance.gameState == Manager.GameState.GameOver)
        {
            return;
        }
          

        float offset = watchItem.transform.position.y - B1.transform.position.y;
        if (offset<0)
        {
            // The speed grows with the distance outside the band. For example, 0.5 units below B1
            // moves the camera 5 units per second.
            transform.position += Vector3.up* offset*10 * Time.deltaTime;
        }
        offset = watchItem.transform.position.y - B2.transform.position.y;
        if (offset > 0)
        {
            transform.position += Vector3.up * offset *10* Time.deltaTime;
        }
    }
}
