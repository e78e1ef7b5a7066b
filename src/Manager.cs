/*
 * Runs the play session as a small state machine. While the state is Running, Update keeps the
 * score. When the Player dies it calls GameOver, which drops a gravestone and switches to Die. The
 * first death offers a continue screen, and a second death or giving up switches to GameOver and
 * reveals the score panels one by one. A continue, paid by ads or by a stored life coin, respawns
 * a Player at the gravestone named Rip and returns to Running. The best score and the life coins
 * live in PlayerPrefs, and other scripts reach this object through the static Instance set in
 * Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class Manager : MonoBehaviour
{
    /// <summary>
    /// 游戏状态
    /// </summary>
    public enum GameState
    {
        Running,
        Die,
        GameOver,
    }
    public GameObject RestartButton;
    public GameObject Buttons;
    public GameObject ContinueUI;
    public GameObject NoLifeCoinUI;
    public GameObject ReliveByCoinUI;
    public GameObject[] ScoreUI;
    /// <summary>
    /// Assigned in Awake to the latest Manager; MapGenerator reads GameIsRun through it.
    /// </summary>
    public static Manager Instance;
    public GameState gameState = GameState.Running;
    /// <summary>
    /// Set on the first death so that only one continue is offered per scene load; nothing here
    /// clears it, so a later death goes straight to the end screens.
    /// </summary>
    public bool HasRelivedPlayer = false;
    public bool IsGiveUp = false;
    private string HighestScore = "HighestScore";
    private void Awake()
    {
        Instance = this;
    }
    public bool GameIsRun
    {
        get
        {
            return gameState == GameState.Running;
        }
    }
    /// <summary>
    /// Lowest whole-number height the player has reached; since the player falls downward this
    /// stays zero or negative, and its absolute value is the score shown.
    /// </summary>
    private float score = 0;
    void Start ()
    {

    }
    /// <summary>
    ///重生玩家 
    /// </summary>
    void RespownPlayer()
    {
        gameState = GameState.Running;

        var pb = Resources.Load<Player>("Player");
        var p = Instantiate(pb);
        // The new player appears where GenRip left the gravestone, so an object named Rip must
        // exist at this point.
        p.transform.position = GameObject.Find("Rip").GetComponent<Transform>().position;
        Buttons.SetActive(true);

        SoundManager.Instance.PlaySound("Respown");
    }
    // Update is called once per frame
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Reloading the active scene is a full restart, which also resets HasRelivedPlayer and
            // the score.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        if (gameState == GameState.Running)
        {
            Score();
        }
    }
    private void Score()
    {
        var p = FindObjectOfType<Player>();
        if (p)
        {
            float y = p.transform.position.y;
            // Truncation toward zero makes -7.9 into -7, so the score only changes on whole units;
            // with score -7 and y -8.2 the score becomes -8, the text shows 8 and a coin sound
            // plays.
            y = (int)y;
            if (y < score)
            {
                score = y;
                var scorText = GameObject.Find("ScoreText").GetComponent<Text>();
                if (scorText)
                {
                    scorText.text = Mathf.Abs((int)score).ToString();
                }

                SoundManager.Instance.PlaySound("Coin2");
            }
        }

    }
    /// <summary>
    /// Holds the killing TextMesh's text and color so the end screen can still show them after that
    /// text object is gone.
    /// </summary>
    struct TextInfo
    {
        public TextInfo(string text,Color color)
        {
            this.text = text;
            this.color = color;
        }
        public TextInfo(TextMesh textMesh)
        {
            text = textMesh.text;
            color = textMesh.color;
        }
        public string text;
        public Color color;
    }
    TextInfo KillTextInfo;
    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver(TextMesh textMesh)
    {
        // Stored first because GiveUp later passes KillTextInfo to the end screen as well.
        KillTextInfo = new TextInfo(textMesh);
        
        gameState = GameState.Die;
        Buttons.SetActive(false);

        GenRip();
        Handheld.Vibrate();

        SoundManager.Instance.PlaySound("Die3",0.1f);
        // The first death sets the flag and offers a continue; any death after that goes to the
        // end screen.
        if (HasRelivedPlayer)
        {
            GameEndUI(KillTextInfo);
        }
        else
        {
            HasRelivedPlayer = true;
            ShowContinueUI(KillTextInfo);
        }
    }
    /// <summary>
    /// 广告复活
    /// </summary>
    public void ReliveByAds()
    {
        StartCoroutine(Relive());
    }
    IEnumerator Relive()
    {
        // Half a second passes before the continue screen hides and the player respawns.
        yield return new WaitForSeconds(0.5f);
        ContinueUI.gameObject.SetActive(false);
        RespownPlayer();
        print("relive");
    }
    public void ReliveByCoin()
    {
        ContinueUI.gameObject.SetActive(false);
        UseOneLifeCoin();
        RespownPlayer();
    }
    public void UseOneLifeCoin()
    {
        // GetInt yields 0 when the key is absent, so the value written is one less than the stored
        // count, or -1.
        PlayerPrefs.SetInt("Life", PlayerPrefs.GetInt("Life") - 1);
    }
    public bool HasLifeCoin()
    {
        return PlayerPrefs.HasKey("Life") && PlayerPrefs.GetInt("Life") > 0;
    }
    public void PlayAds()
    {
        Debug.Log("Play ads");
    }
    public void GiveUp()
    {
        IsGiveUp = true;
        ContinueUI.gameObject.SetActive(false);
        GameEndUI(KillTextInfo);
    }

    void ShowContinueUI(TextInfo textInfo)
    {
        StartCoroutine(ShowContinueUITimer(textInfo));
    }
    IEnumerator ShowContinueUITimer(TextInfo textInfo)
    {
        yield return new WaitForSeconds(1);
        ContinueUI.gameObject.SetActive(true);
        SoundManager.Instance.PlaySound("UIScore");
        // Only one of the two coin panels stays visible: the coin-relive panel when a coin is
        // stored, otherwise the no-coin panel.
        if (!HasLifeCoin())
        {
            ReliveByCoinUI.gameObject.SetActive(false);
        }
        else
        {
            NoLifeCoinUI.gameObject.SetActive(false);
        }
        // GameObject.Find only sees active objects, so GiveUp must be active here; it stays hidden
        // for two seconds and comes back only if the player has not continued meanwhile.
        var giveUp = GameObject.Find("GiveUp");
        giveUp.SetActive(false);
        yield return new WaitForSeconds(2);
        if (gameState == GameState.Die)
        {
            SoundManager.Instance.PlaySound("UIScore");
            giveUp.SetActive(true);
        }
    }
    void GameEndUI(TextInfo textInfo)
    {
        gameState = GameState.GameOver;
        StartCoroutine(ShowGameOverUI(textInfo));
    }
    IEnumerator ShowGameOverUI(TextInfo textInfo)
    {
        // Destroying the TextGenerator component also stops its spawning coroutine, so no new text
        // appears behind the end screens.
        Destroy(FindObjectOfType<TextGenerator>());
        if (!IsGiveUp)
            yield return new WaitForSeconds(1.5f);
        // Slots 0, 1 and 3 get the score, the best score and the killing text, so ScoreUI needs at
        // least four entries; every entry, slot 2 included, is then shown in order half a second
        // apart.
        ScoreUI[0].GetComponentInChildren<Text>().text ="分数:" + Mathf.Abs((int)score).ToString();
        ScoreUI[1].GetComponentInChildren<Text>().text = "最高分:"+GetHighestScore();
        ScoreUI[3].GetComponentInChildren<Text>().text = textInfo.text;
        ScoreUI[3].GetComponentInChildren<Text>().color = textInfo.color;

        foreach (var s in ScoreUI)
        {
            SoundManager.Instance.PlaySound("UIScore");
            s.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
    }
    int GetHighestScore()
    {
        // Writes the larger of the current and saved best back before returning it; a score of -42
        // with a saved 30 stores and returns 42.
        int v = Mathf.Abs((int) score);
        if (PlayerPrefs.HasKey(HighestScore))
        {
            int saved = PlayerPrefs.GetInt(HighestScore);
            PlayerPrefs.SetInt(HighestScore, Mathf.Max(v, saved));
            return Mathf.Max(v, saved);
        }
        PlayerPrefs.SetInt(HighestScore,v);
        return v;
    }
    /// <summary>
    /// 生成墓碑
    /// </summary>
    public void GenRip()
    {
        var rpb = Resources.Load<GameObject>("Rip");
        GameObject rip = Instantiate(rpb);
        rip.name = "Rip";
        // Player.Die has already called Destroy on the player, but destruction waits for the
        // frame's end, so FindObjectOfType still finds it here.
        rip.transform.position = FindObjectOfType<Player>().transform.position;

        rip.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 10, ForceMode2D.Impulse);
    }

    IEnumerator ShowKillText(TextInfo textInfo)
    {
        yield return new WaitForSeconds(1.5f);

        RestartButton.SetActive(true);
        yield return null;
    }
    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    static string StringColor(string str, Color color)
    {
        int r = (int)(color.r * 255);
        int g = (int)(color.g * 255);
        int b = (int)(color.b * 255);
        int a = (int)(color.a * 255);

        // Builds a rich-text color tag from RGBA channels as two-digit lowercase hex; opaque red
        // gives #ff0000ff.
        return "<color=#" + r.ToString("x2") + g.ToString("x2") + b.ToString("x2") + a.ToString("x2") + ">" + str + "</color>";
    }
}
