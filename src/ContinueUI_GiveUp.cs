using UnityEngine;

using UnityEngine.UI;


public class ContinueUI_GiveUp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Button on the same GameObject. Clicking it hands the choice to Manager.
        GetComponent<Button>().onClick.AddListener(()=>Manager.Instance.GiveUp());
    }

   
}
