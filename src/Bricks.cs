/*
 * Randomly hides some of this object's bricks when autoGenBricks is set. It then paints every
 * brick that is still visible in one colour, taken from Palette.Instance.GetColor.
 */
using UnityEngine;
using System.Linq;

public class Bricks : MonoBehaviour {
    public bool autoGenBricks;
    // Use this for initialization
    void Start () {
        // GenBricks runs before GenColor. GetComponentsInChildren skips inactive objects by
        // default, so bricks hidden here are not recoloured.
        if (autoGenBricks)
        {
            GenBricks();
        }
      GenColor();  
    }

    public void GenColor()
    {
        Color color = Palette.Instance.GetColor();
        foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        {
            spriteRenderer.color = color;
        }
    }

    public float destroyPercent = 0.4f;
    /// <summary>
    /// 将部分砖块设为false
    /// </summary>
    public void GenBricks()
    {
        // Collects every active descendant transform except this object's own.
        Transform[] allChildren = GetComponentsInChildren<Transform>().Where(e => e != transform).ToArray();
        int count = 0;
        allChildren.ToList().ForEach(e =>
        {
            // Each brick is hidden on its own roll with probability destroyPercent. With the
            // default 0.4 and ten bricks, about four are hidden on average.
            if (UnityEngine.Random.value < destroyPercent) { e.gameObject.SetActive(false); count++; }
        });
        //如果砖块全没毁掉
        if (count == 0)
        {
            // The three random picks may repeat, so fewer than three bricks can end up hidden.
            allChildren[UnityEngine.Random.Range(0, allChildren.Length)].gameObject.SetActive(false);
            allChildren[UnityEngine.Random.Range(0, allChildren.Length)].gameObject.SetActive(false);
            allChildren[UnityEngine.Random.Range(0, allChildren.Length)].gameObject.SetActive(false);
        }

        //如果全被毁了
        if (count == allChildren.Length)
        {
            allChildren[UnityEngine.Random.Range(0, allChildren.Length)].gameObject.SetActive(true);
            allChildren[UnityEngine.Random.Range(0, allChildren.Length)].gameObject.SetActive(true);
            allChildren[UnityEngine.Random.Range(0, allChildren.Length)].gameObject.SetActive(true);
        }
    }
}
