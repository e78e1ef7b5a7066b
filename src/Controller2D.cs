using UnityEngine;

/// <summary>
/// Moves its object by a displacement, cut short where a solid collider on collisionMask lies in
/// the way, found by rays from the edges of its BoxCollider2D; collisions tells what the last
/// Move ran into.
/// </summary>
public class Controller2D : MonoBehaviour
{
    public LayerMask collisionMask;
    /// <summary>
    /// Rays start this far inside the box, so a box resting on a surface still finds it.
    /// </summary>
    const float skinWidth = .015f;
    public int rayCount = 4;
    public CollisionInfo collisions;

    BoxCollider2D boxCollider;

    void Awake()
    {
        boxCollider = GetComponent<BoxCollider2D>();
    }

    public void Move(Vector3 velocity)
    {
        collisions.Reset();
        Bounds bounds = boxCollider.bounds;
        bounds.Expand(skinWidth * -2);
        if (velocity.x != 0)
        {
            float directionX = Mathf.Sign(velocity.x);
            Vector2 corner = new Vector2(directionX == -1 ? bounds.min.x : bounds.max.x, bounds.min.y);
            float free = Cast(corner, Vector2.up * bounds.size.y, Vector2.right * directionX, Mathf.Abs(velocity.x));
            if (free < Mathf.Abs(velocity.x))
            {
                velocity.x = free * directionX;
                collisions.left = directionX == -1;
                collisions.right = directionX == 1;
            }
        }
        if (velocity.y != 0)
        {
            float directionY = Mathf.Sign(velocity.y);
            // Cast from where the horizontal move has already put the box.
            Vector2 corner = new Vector2(bounds.min.x + velocity.x, directionY == -1 ? bounds.min.y : bounds.max.y);
            float free = Cast(corner, Vector2.right * bounds.size.x, Vector2.up * directionY, Mathf.Abs(velocity.y));
            if (free < Mathf.Abs(velocity.y))
            {
                velocity.y = free * directionY;
                collisions.below = directionY == -1;
                collisions.above = directionY == 1;
            }
        }
        transform.position += velocity;
    }

    /// <summary>
    /// Casts rayCount rays spread along edge from corner; returns how far the box may go.
    /// </summary>
    float Cast(Vector2 corner, Vector2 edge, Vector2 direction, float distance)
    {
        float free = distance;
        for (int i = 0; i < rayCount; i++)
        {
            RaycastHit2D hit = Physics2D.Raycast(corner + edge * ((float)i / (rayCount - 1)), direction, free + skinWidth, collisionMask);
            if (hit)
            {
                free = hit.distance - skinWidth;
            }
        }
        return free;
    }

    public struct CollisionInfo
    {
        public bool above, below;
        public bool left, right;

        public void Reset()
        {
            above = below = false;
            left = right = false;
        }
    }
}
