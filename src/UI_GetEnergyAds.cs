/*
 * Keeps this button's label in step with network reachability every frame: with no connection it
 * shows a red notice, otherwise a white label chosen by dataName. PlayAds only logs which reward,
 * energy or life, was requested.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GetEnergyAds : MonoBehaviour
{
    public enum DataName
    {
        Energy,
        Life,
    }
    public DataName dataName;
    // Use this for initialization
    void Start()
    {
    }
    public void PlayAds()
    {
        if (dataName == DataName.Energy)
        {
            print("add energy");
        }
        else if (dataName == DataName.Life)
        {
            print("add life");
        }
    }
    string ShowName
    {
        get
        {
            if (dataName == DataName.Energy)
            {
                return "获取体力";
            }
            else if (dataName == DataName.Life)
            {
                return "获取复活币";
            }
            // Fallback label for a dataName outside the two named cases, such as an integer cast
            // into the enum.
            return "123";
        }
    }
    public void DisableAds()
    {
        GetComponentInChildren<Text>().text = "网络不可用";
        GetComponentInChildren<Text>().color = Color.red;
    }
    public void EnableAds()
    {
        GetComponentInChildren<Text>().text = ShowName;
        GetComponentInChildren<Text>().color = Color.white;
    }
    void CheckNetwork()
    {
        // Checked every frame, so the label switches in the first frame after connectivity
        // changes.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DisableAds();
        }
        else
        {
            EnableAds();
        }

    }
    void Update()
    {
        CheckNetwork();
    }
}
