/*
 * Streams brick rows downward ahead of the falling player and removes rows left far above. Update
 * does nothing unless Manager reports Running. Otherwise GenMap adds at most one row per frame,
 * and RecycleBricks then drops rows more than 100 units above the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapGenerator : MonoBehaviour {

    // 玩家触发地图生成，当玩家坐标小于深度，就生成地图
    Player player;
    float delta = 10;
    /// <summary>
    /// Index of the lowest row spawned; rows are 3 units apart, so index n places a row at y = -3n.
    /// </summary>
    float currentIndex = 5;
    Bricks BricksPB;
    List<Bricks> BrickList = new List<Bricks>();
	// Use this for initialization
	void Start () {
        BricksPB = Resources.Load<Bricks>("Bricks/Bricks");
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (!Manager.Instance.GameIsRun)
        {
            return;
        }

        GenMap();
        RecycleBricks();
	}
    /// <summary>
    /// 按照玩家位置，生成地图
    /// </summary>
    public void GenMap()
    {
        int v = Mathf.Abs((int)FindObjectOfType<Player>().transform.position.y) / 3;
        // Keeps rows delta indices ahead: player y -36 gives v 12 and a target of 22, so a row
        // appears at y -66 when currentIndex is lower.
        if (v + delta > currentIndex)
        {
            currentIndex = v + delta;
            GenMapAt(currentIndex * 3);
        }
    }
    public void GenMapAt(float y = 0)
    {
        Bricks g = Instantiate<Bricks>(BricksPB);
        BrickList.Add(g);
        g.transform.position = Vector3.down * y;
        g.GenBricks();
    }
    void RecycleBricks()
    {
        var p = FindObjectOfType<Player>();
        List<Bricks> temp = new List<Bricks>();
        foreach(var b in BrickList)
        {
            // Rows are collected and removed after the loop, because removing from BrickList while
            // enumerating it would throw.
            if (b.transform.position.y - p.transform.position.y > 100)
            {
                temp.Add(b);
                b.gameObject.SetActive(false);
            }
        }
        foreach(var b in temp)
        {
            BrickList.Remove(b);
            Destroy(b.gameObject);
        }
    }
}
