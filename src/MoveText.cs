/*
 * Slides a text object left at Speed units per second and destroys it once it passes a point left
 * of the screen that moves further out for longer text.
 */
using UnityEngine;

public class MoveText : MonoBehaviour
{
    public float Speed = 10;
    // Use this for initialization
    void Start ()
    {
        GetComponent<Collider2D>().isTrigger = true;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // 通過時間，修改文字的x軸位置
        transform.position += Time.deltaTime * Vector3.left * Speed;

        int length = GetComponent<TextMesh>().text.Length;

        // The screen x is the negative of the string length times the collider width, so longer
        // text travels further before it is destroyed.
        Vector3 v = Camera.main.ScreenToWorldPoint(new Vector3(-length * GetComponent<BoxCollider2D>().size.x, 0, 0));
        if (transform.position.x < v.x)
        {
            Destroy(gameObject);
        }
	}
}
