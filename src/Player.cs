/*
 * Moves the player through Controller2D using a velocity built from on-screen buttons. Left and
 * right set a target x speed that is smoothed, the up button and Space set jump speed, and gravity
 * is added each physics step. Start derives gravity and jump speed from jump height and apex time,
 * then hooks the buttons. Touching anything on the Danger layer kills the player once and passes
 * the killing text to Manager.GameOver.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    // 电脑时的角色移动
    public float jumpHeight = 4;
    public float timeToJumpApex = .4f;

    public float gravity;
    public float jumpVelocity;

    float accelerationTimeAirborne = .2f;
    float accelerationTimeGrounded = .1f;

    public float moveSpeed = 6;

    Vector3 velocity;
    float velocityXSmoothing;

    bool isDead = false;
    Controller2D controller;

	// Use this for initialization
	void Start ()
    {
        isDead = false;
        controller = GetComponent<Controller2D>();
        // A jump that peaks at jumpHeight after timeToJumpApex.
        gravity = -(2 * jumpHeight) / (timeToJumpApex * timeToJumpApex);
        // With height 4 and apex time 0.4, gravity is -8 / 0.16 = -50 and jump speed is 50 × 0.4 =
        // 20.
        jumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
        // The lookups by name need ButtonLeft, ButtonRight and ButtonUp active in the scene each
        // time a player starts, respawns included.
        Regist();
	}
    float fuckup;

    void FixedUpdate()
    {
        if (isDead)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            // Once the collider is a trigger, dangers arrive through OnTriggerEnter2D instead of
            // OnCollisionEnter2D.
            GetComponent<BoxCollider2D>().isTrigger = true;
        }
        // 輸入左右進行移動
        TouchInput();
        // Runs after the move, so a move that hit a ceiling or floor clears vertical speed and
        // gravity does not build up while standing.
        if (controller.collisions.above || controller.collisions.below)
        {
            velocity.y = 0;
        }
        if (controller.collisions.below)
        {
            // Landing resets the jump counter used by the up button.
            doubleJump = 0;
        }

    }
    void KeyboardInput()
    {
        Vector2 v = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        if (Input.GetKeyDown(KeyCode.Space) && controller.collisions.below)
        {
            velocity.y = jumpVelocity;
        }

        float targetVelocityX = v.x * moveSpeed;

        velocity.x = Mathf.SmoothDamp(velocity.x, targetVelocityX, ref velocityXSmoothing, (controller.collisions.below) ? accelerationTimeGrounded : accelerationTimeAirborne);
        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);
    }
    float touchInput = 0;
    void TouchInput()
    {
        // touchInput is -1, 0 or 1, set by the button handlers.
        float targetVelocityX = touchInput * moveSpeed;

        if (Input.GetKeyDown(KeyCode.Space))
        {
            velocity.y = jumpVelocity;
        }

        // SmoothDamp eases toward the target, taking about 0.1 s on the ground and 0.2 s in the
        // air.
        velocity.x = Mathf.SmoothDamp(velocity.x, targetVelocityX, ref velocityXSmoothing, (controller.collisions.below) ? accelerationTimeGrounded : accelerationTimeAirborne);
        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);
    }
    void Regist()
    {
        MoveLeft();
        MoveRight();
        Jump();
    }
    public void MoveLeft()
    {
        GameObject.Find("ButtonLeft").GetComponent<PlayerTouchInput>().OnDownAction += () =>
        {
            touchInput = -1;
        };
        // Releasing either button sets the input to zero, even while the other is still held.
        GameObject.Find("ButtonLeft").GetComponent<PlayerTouchInput>().OnUpAction += () =>
        {
            touchInput = 0;
        };
    }
    public void MoveRight()
    {
        GameObject.Find("ButtonRight").GetComponent<PlayerTouchInput>().OnDownAction += () =>
        {
            touchInput = 1;
        };
        GameObject.Find("ButtonRight").GetComponent<PlayerTouchInput>().OnUpAction += () =>
        {
            touchInput = 0;
        };
    }
    int doubleJump=0;
    public void Jump()
    {
        GameObject.Find("ButtonUp").GetComponent<PlayerTouchInput>().OnDownAction += () =>
        {
            // From the ground the counter goes 0 to 1 to 2, so the player can make two jumps in a
            // row; after walking off an edge, two air jumps remain.
            if (controller.collisions.below || doubleJump<=1)
            {
                velocity.y = jumpVelocity;
                doubleJump++;
                SoundManager.Instance.PlaySound("Jump");
            }
           
        };
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (isDead)
            return;
        // Both contact callbacks run the same check, so dangers kill whether or not a collider is
        // a trigger; isDead blocks a second report.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Danger"))
        {
            Die();
            var m = FindObjectOfType<Manager>();
            // GameOver copies text and color from this TextMesh, so the danger object needs one.
            m.GameOver(collision.gameObject.GetComponent<TextMesh>());
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (isDead)
            return;
        if (collision.gameObject.layer == LayerMask.NameToLayer("Danger"))
        {
            Die();
            var m = FindObjectOfType<Manager>();
            m.GameOver(collision.gameObject.GetComponent<TextMesh>());
        }
    }
    void Die()
    {
        Destroy(GetComponent<Controller2D>());
        Destroy(GetComponent<BoxCollider2D>());

        foreach (var v in GetComponentsInChildren<SpriteRenderer>())
        {
            v.enabled = false;
        }
        //死亡是出现的粒子
        isDead = true;
        var particles = GetComponentInChildren<ParticleSystem>();
        // The particle system is detached before the player is destroyed so that the death burst
        // outlives its parent.
        particles.transform.SetParent(null);
        particles.Play();
        Destroy(gameObject);
    }
}
