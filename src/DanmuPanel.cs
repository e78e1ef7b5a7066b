/*
 * Keeps a static reference to the panel. Each frame it shows the one of three arrows that matches
 * the chosen option, which DanmuButton clicks set.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanmuPanel : MonoBehaviour
{
    public static DanmuPanel Instance;
    public DanmuChoose danmuChoose;

    public Button[] Buttons;
    public GameObject[] Arrows;
    private void Awake()
    {
        // Set in Awake so that other scripts can reach the panel through Instance.
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Arrows needs at least three entries. Any choice value other than these three leaves the
        // arrows as they were.
        if (danmuChoose == DanmuChoose.One_Default)
        {

            Arrows[0].SetActive(true);
            Arrows[1].SetActive(false);
            Arrows[2].SetActive(false);
        }

        if (danmuChoose == DanmuChoose.Two_Public)
        {

            Arrows[0].SetActive(false);
            Arrows[1].SetActive(true);
            Arrows[2].SetActive(false);
        }

        if (danmuChoose == DanmuChoose.Three_Custome)
        {

            Arrows[0].SetActive(false);
            Arrows[1].SetActive(false);
            Arrows[2].SetActive(true);
        }


       
    }

 
}
