/*
 * A button that asks Danmu.UpdateDanmu to refresh with clearing, and whose callback shows a
 * completion label for three seconds. Update rewrites the label every frame from network state, so
 * a change to Name shows on the next frame, and the red offline notice overrides it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class UpdateDanmu : MonoBehaviour
{
    string Name = "更新弹幕";

    // Use this for initialization
    void Start ()
    {
        GetComponent<Button>().onClick.AddListener(UpdateDanmuWithClear);
    }
    public void UpdateDanmuWithClear()
    {
        Danmu.UpdateDanmu(true, () =>
         {
             // The callback starts Done on this component, so the component must still be active
             // when the callback runs.
             StartCoroutine(Done());
         });
    }

    IEnumerator Done()
    {
        // Only the field changes here; EnableAds puts it on the label on the next Update.
        Name = "下载完成";
        yield return new WaitForSeconds(3);
        Name = "更新弹幕";
    }
    
    public void DisableAds()
    {
        GetComponentInChildren<Text>().text = "网络不可用";
        GetComponentInChildren<Text>().color = Color.red;
    }
    public void EnableAds()
    {
        GetComponentInChildren<Text>().text = Name;
        GetComponentInChildren<Text>().color = Color.white;
    }
    void Update()
    {
        CheckNetwork();
    }
    void CheckNetwork()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DisableAds();
        }
        else
        {
            EnableAds();
        }
    }
}
