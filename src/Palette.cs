/*
 * Picks four random colors once in Awake and hands one out at random through GetColor, reached via
 * the static Instance. It can also tint the camera background at random. The color array exists
 * only after Awake, so GetColor cannot be used before then.
 */
using UnityEngine;

public class Palette : MonoBehaviour {
    public static Palette Instance;
    public bool UseRandomBGColor = false;
	// Use this for initialization
    private void Awake()
    {
        Instance = this;
        Init();
    }

    /// <summary>
    /// 初始化内容
    /// </summary>
    void Init()
    {
        if (UseRandomBGColor)
            SetRandomBgColor();
        // Only the hue is random while saturation and value are fixed, so the four colors differ
        // in shade but match in strength.
        randomColors = new Color[]{ Color.HSVToRGB(UnityEngine.Random.value, 0.54f, 0.66f)
                , Color.HSVToRGB(UnityEngine.Random.value, 0.54f, 0.66f)
                , Color.HSVToRGB(UnityEngine.Random.value, 0.54f, 0.66f)
                , Color.HSVToRGB(UnityEngine.Random.value, 0.54f, 0.66f)
            };
    }

    /// <summary>
    /// 每个游戏占用不同的颜色变换
    /// </summary>
    public void SetRandomBgColor()
    {
        Camera.main.backgroundColor = Color.HSVToRGB(UnityEngine.Random.value, 0.34f, 0.34f);
    }
    public Color[] colors;
    Color[] randomColors;
    public Color[] bgColors;
    public Color GetColor()
    {
        return randomColors[Random.Range(0, randomColors.Length)];
    }
    // Update is called once per frame
    void Update () {
	
	}
}
