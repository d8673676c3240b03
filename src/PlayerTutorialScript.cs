/*
 * Controls the player in the tutorial level. Update reads mouse input into flags, sets the
 * animation state and checks for a fall. FixedUpdate turns those flags into jumps and gravity
 * changes. A ground collision either counts as a landing or, when the player hits the side of a
 * platform, pins the player to its top edge hanging, with the ground's movement stopped until a
 * click pulls the player up. Entering a hint trigger shows an image and pauses time. The next
 * click resumes, hides that hint, and after the third trigger a click loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerTutorialScript : MonoBehaviour
{
    public float gravityFallMultiplier = 1.2f, gravityHoldMultiplier = 0.8f;

    public int jumpLimit;
    public float jumpForce;

    public float platformColliderHeight;

    public LayerMask groundLayer;
    public Rigidbody2D rb;
    public BoxCollider2D col;
    public Animator anim;
    public LevelLoader levelLoader;
    public Animator FadeOut;
    public bool isDead;
    public int jumpCount;
    public float playerXpos;
    public Animator image1, image2, image3, image4;

    private int state;//0 = idle, 1 = Running, 2 = Jumping, 3 = Falling, 4 = landing, 5 = crashing, 6 = dead;
    bool jump, stopHandlingAnimtion, stopHandlingInputs, stopCollisions;

    float playerColOffsetY;
    float colSizeY;

    float playerStartedXPosition;

    bool holding;
    float gravityScale;

    bool hanging;

    bool isPlayerFrozen;

    Collider2D colliderCol;

    bool played;

    /// <summary>
    /// Counts dismissed hints. Values 0 to 3 hide image1, image2, image4 and image3 in that order.
    /// </summary>
    int hintsClosed;
    // Start is called before the first frame update
    void Start()
    {
        gravityScale = rb.gravityScale;
        playerStartedXPosition = transform.position.x;

        colSizeY = col.bounds.size.y;
        playerColOffsetY = col.offset.y;

        playerXpos = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        if(stopHandlingInputs == false) {
            HandleInputs();
        }
        if(stopHandlingAnimtion == false) {
            HandleAnimation();
        }
        // Sent every frame, even while animation handling is stopped, so the animator always has
        // the last state.
        anim.SetInteger("state", state);

        CheckIfDied();
    }

    private void FixedUpdate()
    {
        if(hanging == false && isPlayerFrozen == false) {
            HandleJump();
        }
    }

    void HandleInputs()
    {
        // Set once the third trigger is reached. From then on any click leaves for scene 2,
        // restoring normal time first.
        if(Input.GetMouseButtonDown(0) && played == true) {
            levelLoader.sceneIndex = 2;
            Time.timeScale = 1;
            levelLoader.LoadLevel();
        }
        // Because this needs timeScale above zero, the click that dismisses a paused hint is not
        // also taken as a jump.
        if(hanging == false && isPlayerFrozen == false && Time.timeScale != 0) {
            if(Input.GetMouseButtonDown(0) && jumpCount < jumpLimit) {
                jump = true;
            }
            else if(Input.GetMouseButton(0)) {
                holding = true;
            }
            else {
                holding = false;
            }
        }
        if(Input.GetMouseButtonDown(0) && Time.timeScale == 0) {
            Time.timeScale = 1;
            switch (hintsClosed) {
                case 0:
                    image1.Play("ImageOut");
                    break;
                case 1:
                    image2.Play("ImageOut");
                    break;
                case 2:
                    image4.Play("ImageOut");
                    break;
                case 3:
                    image3.Play("ImageOut");
                    break;
            }
            hintsClosed++;
        }
        // A click while hanging starts the pull-up once and unfreezes the player. Repeat clicks
        // during the PullUp animation are ignored.
        if(Input.GetMouseButtonDown(0) && hanging == true) {
            if(anim.GetCurrentAnimatorStateInfo(0).IsName("PullUp") == false) {
                anim.Play("PullUp");
                UnfreezePlayer();
            }
        }
    }
    void HandleJump()
    {
        if(jump == true) {
            anim.Play("Jumping");
            state = 2;
            rb.velocity = jumpForce * Vector2.up;
            jump = false;
            jumpCount++;
        }
        // Holding the button lowers gravity, and falling raises it, overriding hold. With
        // gravityScale 3 that is 2.4 while rising and 3.6 while falling.
        if(holding == true) {
            rb.gravityScale = gravityScale * gravityHoldMultiplier;
        }
        else {
            rb.gravityScale = gravityScale;
        }
        if(rb.velocity.y < 0) {
            rb.gravityScale = gravityScale * gravityFallMultiplier;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision_)
    {
        if(collision_.collider.tag == "Ground" && stopCollisions == false && isPlayerFrozen == false) {
            colliderCol = collision_.collider;
            // Top and bottom edges of the platform hit, from its position, its collider offset and
            // the shared platformColliderHeight.
            float TopContactY = collision_.transform.position.y + collision_.collider.offset.y + platformColliderHeight / 2;
            float BotContactY = collision_.transform.position.y + collision_.collider.offset.y - platformColliderHeight / 2;
            
            // Landing means the player's bottom is no more than 0.3 below the platform top. With a
            // top of 1, a bottom at 0.8 counts as a landing.
            if(transform.position.y + playerColOffsetY - colSizeY / 2 >= TopContactY - 0.3f) {
                jumpCount = 0;
            }
            else if(transform.position.y + playerColOffsetY + colSizeY / 2 > BotContactY + 0.05f) {
                ClimbBack(TopContactY, transform.position.y);
                FreezePlayer();
                jumpCount = 0;
                hanging = true;
                anim.Play("Hanging");
            }
        }
    }
    void ClimbBack(float TopContactY, float playerYpos)
    {
        // Places the player from playerXpos, which starts at the spawn x and moves on 0.1 with
        // each hang, not from the point of contact.
        transform.position = new Vector3(playerXpos + 0.15f, TopContactY + 0.05f, 0);
        playerXpos += 0.1f;
    }

    void HandleAnimation()
    {
        // Vertical speed picks the state: 4 when still, 3 falling, 2 rising. isDead forces 3.
        if(rb.velocity.y == 0) {
            state = 4;
        }
        else if(rb.velocity.y < 0) {
            state = 3;
        }
        else if(rb.velocity.y > 0) {
            state = 2;
        }
        if(isDead == true) {
            state = 3;
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "Trigger1") {
            image1.Play("ImageIn");
            Debug.Log("Fuck");
        }
        if(col.tag == "Trigger2") {
            image2.Play("ImageIn");
        }
        if(col.tag == "Trigger3") {
            image3.Play("ImageIn");
            played = true;
            OptionsData.playedTheTutorial = true;
            OptionsData.Save();
        }
        if(col.tag == "Trigger4") {
            image4.Play("ImageIn");
        }
        // Any trigger entered pauses the game until the next click in HandleInputs sets timeScale
        // back to 1.
        Time.timeScale = 0;
        Debug.Log("hmm");
    }
    void CheckIfDied()
    {
        // Falling more than 20 units below the camera reloads the current scene.
        if(transform.position.y < Camera.main.transform.position.y - 20 && isDead == false) {
            levelLoader.sceneIndex = SceneManager.GetActiveScene().buildIndex;
            levelLoader.LoadLevel();
        }
    }
    public void FreezePlayer()
    {
        rb.gravityScale = 0;
        rb.velocity = Vector2.zero;
        // Stops the shared ground speed that MoveGroundTutorial reads, so the level halts while
        // the player hangs.
        GameSettings.groundVelocity = 0;
        isPlayerFrozen = true;
    }
    public void UnfreezePlayer()
    {
        rb.gravityScale = gravityScale;
        GameSettings.RecoverGroundVelocity();
        hanging = false;
        isPlayerFrozen = false;
    }
    public void FallHanging()
    {

        // Drops through the platform that caught the player, using the collider saved on
        // collision, which must already be set. Jumps are used up so the player can't jump
        // mid-fall until landing resets jumpCount.
        colliderCol.enabled = false;
        GameSettings.RecoverGroundVelocity();
        isPlayerFrozen = false;
        hanging = false;
        jumpCount = jumpLimit;
    }

    public void SetColBack()
    {
        // Re-enables the platform collider turned off by FallHanging.
        colliderCol.enabled = true;
        state = 3;
    }
}
