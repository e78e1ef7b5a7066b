using UnityEngine;
using UnityEngine.UI;
public class ContinueUI_ReliveByAds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Button on the same GameObject. The ad flow is left to AdManager.
        GetComponent<Button>().onClick.AddListener(() => AdManager.Instance.PlayAdToContinue());
    }

}
