using UnityEngine;
using UnityEngine.UI;
public class DanmuButton : MonoBehaviour
{
    
    public DanmuChoose danmuChoose;
    // Start is called before the first frame update
    void Start()
    {
        // Only records the choice, and DanmuPanel shows the matching arrow on its next Update.
        GetComponent<Button>().onClick.AddListener(() => DanmuPanel.Instance.danmuChoose = danmuChoose);
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
