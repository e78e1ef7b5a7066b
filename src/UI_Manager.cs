/*
 * Keeps the player's energy and life counts in PlayerPrefs and runs the start screen. Awake seeds
 * missing keys with 15 energy and 5 life. Start wires three buttons found by name: the start
 * button spends energy and then loads the Main scene after a short animation, and the two ad
 * buttons ask AdManager for an ad only when the network is reachable. Update redraws both counters
 * every frame from PlayerPrefs, and other scripts can change the counts through the public Add and
 * Use methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour
{
    // UI
    public Text Msg;

    // Banner
    private string Energy = "Energy";
    private string Life = "Life";
    private int MaxEnergy = 15;
    
    // GameStart
    bool hasPushedStartGameButton = false;

    /// <summary>
    /// Runs before Start, so UseEnergy reads a seeded value on the first launch.
    /// </summary>
    private void Awake() {
        if (!PlayerPrefs.HasKey("Energy"))
        {
            PlayerPrefs.SetInt("Energy", MaxEnergy);
        }
        if (!PlayerPrefs.HasKey("Life"))
        {
            PlayerPrefs.SetInt("Life", 5);
        }
    }

    private void Start() {
        var startButton = GameObject.Find("StartButton").GetComponent<Button>();
        startButton.onClick.AddListener(() => {
            // The flag is set only after energy is actually spent, and it stops repeat clicks from
            // spending again or starting a second coroutine.
            if (hasPushedStartGameButton == false) {
                if (UseEnergy()) {
                    hasPushedStartGameButton = true;
                    StartCoroutine(LoadMainScene());

                }
            }
        });

        var getEnergyAds = GameObject.Find("GetEnergyAds").GetComponent<Button>();
        getEnergyAds.onClick.AddListener(() => {
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                AdManager.Instance.PlayAdAddEnergy();
            }
        });

        var getLifeAds = GameObject.Find("GetLifeAds").GetComponent<Button>();
        getLifeAds.onClick.AddListener(() => {
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                AdManager.Instance.PlayAdAddLife();
            }
        });
        
    }

    /// <summary>
    /// Clones the Energy object and moves the copy toward StartEnergy over 0.5 seconds, then
    /// switches scene.
    /// </summary>
    IEnumerator LoadMainScene() {
        GameObject EnergyGo = GameObject.Find("Energy");

        GameObject StartEnergy = GameObject.Find("StartEnergy");
        var go = Instantiate(EnergyGo);
        go.transform.SetParent(EnergyGo.transform);
        float time = 0.5f;
        float elapse = 0.0f;

        while (elapse < time) {
            // p is the fraction of the time that has passed, so 0.25 s in gives p = 0.5 and puts
            // the copy halfway.
            var p = elapse / time;

            // The loop ends once p passes 0.95, so the copy never quite reaches StartEnergy.
            if (p > 0.95f) {
                break;
            }

            go.transform.position = Vector3.Lerp(EnergyGo.transform.position, StartEnergy.transform.position, p);

            elapse += Time.deltaTime;
            yield return null;
        }

        SceneManager.LoadScene("Main");
        yield return null;
    }

    public void AddLife(int e = 2) {
        if (!PlayerPrefs.HasKey(Life)) {
            PlayerPrefs.SetInt(Life, 5 + e);
        }

        var life = PlayerPrefs.GetInt(Life);
        PlayerPrefs.SetInt(Life, life + e);
    }

    public bool UseLife(int e = 1) {
        var life = PlayerPrefs.GetInt(Life);
        if (life <= 0) {
            return false;
        }
        PlayerPrefs.SetInt(Life, life - e);
        return true;
    }

    public void AddEnergy(int e = 5) {
        if (!PlayerPrefs.HasKey("Energy"))
        {
            PlayerPrefs.SetInt("Energy", MaxEnergy + e);
        }

        var energy = PlayerPrefs.GetInt(Energy);
        PlayerPrefs.SetInt("Energy", energy + e);
    }

    /// <summary>
    /// With 5 energy, a default call stores 2, and the next call fails because 2 is below 3, which
    /// shows the message.
    /// </summary>
    public bool UseEnergy(int e = 3) {
        var energy = PlayerPrefs.GetInt(Energy);
        if (energy < 3) {
            ShowErrorEnergyMsg();
            return false;
        }
        PlayerPrefs.SetInt("Energy", energy - e);

        return true;
    }

    void UpdateEnergy()
    {
        var e = GameObject.Find("EnergyText").GetComponent<Text>();
        // The "/15" text is fixed and is not read from MaxEnergy.
        e.text = PlayerPrefs.GetInt("Energy").ToString() + "/15";
    }

    void UpdateLife()
    {
        var e = GameObject.Find("LifeText").GetComponent<Text>();
        e.text = PlayerPrefs.GetInt("Life").ToString() + "/5";
    }

    void ShowErrorEnergyMsg()
    {
        Msg.gameObject.SetActive(true);
        // Each failed call schedules its own hide after 1.5 seconds.
        Invoke("HideMsg", 1.5f);
    }

    void HideMsg()
    {
        Msg.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateEnergy();
        UpdateLife();
        // Pressing E resets both counts to their starting values.
        if (Input.GetKeyDown(KeyCode.E)) {
            PlayerPrefs.SetInt("Energy", MaxEnergy);
            PlayerPrefs.SetInt("Life", 5);
        }
    }
}
