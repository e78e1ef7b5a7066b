using UnityEngine;

using UnityEngine.UI;

public class ContinueUI_ReliveByCoin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Button on the same GameObject. Coin checks happen inside Manager.
        GetComponent<Button>().onClick.AddListener(() =>Manager.Instance.ReliveByCoin());
    }

}
