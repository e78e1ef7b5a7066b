 /*
  * Spawns moving text obstacles below the player from a coroutine that loops forever. On each pass
  * it rolls a 10% chance for each whole unit of depth in a band under the player, and a hit
  * creates a MoveText just right of the screen. Each text gets a random word from TextFile.Words,
  * a random speed between minSpeed and maxSpeed, and sometimes a random color. Manager destroys
  * this component at game over, which ends the loop.
  */
 using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class TextGenerator : MonoBehaviour
{
    /// <summary>
    /// 文字最小速度
    /// </summary>
    public float minSpeed = 2;
    /// <summary>
    /// 文字最大速度
    /// </summary>  
    public float maxSpeed = 10;

    GameObject MoveTextPb;
    // Use this for initialization
    void Start()
    {
        MoveTextPb = Resources.Load<GameObject>("MoveText/MoveText");

        StartCoroutine(GenText());
    }

    // Update is called once per frame
    float TextRange = 50;
    void Update()
    {
    }

    void Gen()
    {
        var p = FindObjectOfType<Player>();
        float down = Mathf.Abs(p.transform.position.y);
        float top = Mathf.Abs(p.transform.position.y - TextRange);
        for (int i = (int)down; i < (int)top; i++)
        {
        }
    }

    /// <summary>
    ///  10%的機率生成
    /// </summary>
    [Range(0,1)]
    float GenTextPercent = 0.1f;
    IEnumerator GenText()
    {
        while(true)
        {
            Player p = FindObjectOfType<Player>();

            if (p != null)
            {
                // With the player at y -20, down is 20 and top is 70, so the rows at y -20 through
                // -69 each get one roll, about 5 texts per pass.
                float down = Mathf.Abs(p.transform.position.y);
                float top = Mathf.Abs(p.transform.position.y - TextRange);
                for (int i = (int)down; i < (int)top; i++)
                {
                    if (UnityEngine.Random.value < GenTextPercent)
                    {
                        CreateMoveText(-i, "", UnityEngine.Random.Range(minSpeed, maxSpeed));
                    }
                }
                // Waits a random 0 to 3 seconds between passes; the frame yield below keeps the
                // loop from spinning within one frame when no player exists.
                yield return new WaitForSeconds(UnityEngine.Random.value *3);
            }
            yield return null;
        }
    }

    void CreateMoveText(float y,string text,float speed = 10)
    {
        // The text argument is replaced by a random word, and TextFile.Words must hold at least
        // one entry for the index to be valid.
        text = TextFile.Words[UnityEngine.Random.Range(0, TextFile.Words.Count)];
        GameObject textObj = Instantiate<GameObject>(MoveTextPb);
        if (UnityEngine.Random.value > 0.5)
        {
            Color c = Color.HSVToRGB(UnityEngine.Random.value, UnityEngine.Random.value, 1);
            textObj.GetComponent<TextMesh>().color = c;
        }
        textObj.GetComponent<TextMesh>().text = text;
        textObj.GetComponent<MoveText>().Speed = speed;

        // Starts past the right screen edge by 30 pixels per character after integer halving: a
        // 5-character word gives 5 / 2 = 2, so 120 pixels.
        Vector3 v = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width + text.Length / 2 * 60, Screen.height / 2, 0));
        v.y = y;
        v.z = 0;

        textObj.transform.position = v;
        // A fresh trigger BoxCollider2D replaces the prefab's collider, so the player meets this
        // text through OnTriggerEnter2D.
        Destroy(textObj.GetComponent<BoxCollider2D>());
        Collider2D textCollider = textObj.AddComponent<BoxCollider2D>();
        textCollider.isTrigger = true;
    }
}
