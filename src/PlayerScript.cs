using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the runner: tap to jump, hold to fall slower, hang on ledge sides and pull up, collect
/// pickups, and track distance, time and records until a fall below the camera ends the run.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    public int jumpLimit;
    public float jumpForce;
    public float platformColliderHeight;
    public float metersRunned;
    public Transform camTransform;
    public GameObject crystalText;
    public GameObject magnetEffect; // magnet effect
    public GameObject doubleJumpIcon; // double jump effect
    public GameObject wing; // wing (to visually represent the power up)
    public GameObject deathPanel; // panel that shows up when player dies
    public LayerMask groundLayer;
    public Rigidbody2D rb;
    public BoxCollider2D col;
    public Animator anim;
    public Text coinText; // UI text for the coins in the game
    public Button PauseButton; // PauseButton to deactivate it
    public Text metersText; // text of meters run
    public StatsData statsData;
    public UpgradesData upgradesData;
    public LevelLoader levelLoader;
    public Animator FadeOut;
    public AudioSource DeathNPUP, DeathSong; // Death Audios
    public AudioClip deathAudioClip, powerUpAudioClip;
    public GameObject OwlAya;

    public int coinsAtBeginSession, totalCoinsAtBeginSession;
    public int powerUpsCollected;
    public int playerCoins; // coins collected (in game)
    public float sessionTime; // time in game (alive in game)
    public bool isDead = false; // bool that tells if player is dead
    public int jumpCount = 0; // jump count
    public float playerXpos, gravityFallMultiplier = 1.2f, gravityHoldMultiplier = 0.8f;
    public int AdvancePowerUpMeter = 100;

    /// <summary>
    /// Animator "state" value: 2 jumping, 3 falling, 4 running.
    /// </summary>
    int state = 0;
    bool jump = false;
    float playerColOffsetY;
    float colSizeY;
    float playerStartedXPosition;
    bool holding;
    float gravityScale;
    bool hanging;
    bool extraJump;
    // inputs
    bool stopHandlingAnimtion = false;
    bool stopHandlingInputs = false;
    bool stopCollisions = false;
    bool isPlayerFrozen;

    GameObject Magnet;
    Collider2D colliderCol;
    float advanceMeters;
    float interpolate;

    void Start()
    {

        coinsAtBeginSession = CurrencyData.Coins;
        totalCoinsAtBeginSession = CurrencyData.TotalCoinsColected;

        // Magnet
        Magnet = GameObject.Find("Magnet");
        Magnet.gameObject.SetActive(false);

        // Player gravity scale
        gravityScale = rb.gravityScale;

        // Player start position
        playerStartedXPosition = transform.position.x;

        // Player col sizes
        colSizeY = col.bounds.size.y;
        playerColOffsetY = col.offset.y;

        // For climbing mecanic
        playerXpos = transform.position.x;

        // Re-Allpocates player storage values
        // (For in game use)
        AdvancePowerUpMeter = upgradesData.flyDistance;

        // disable Owl char if player allready collected her (saved from Memory)
        if (OptionsData.isAyaRescued == true)
        {
            Destroy(OwlAya);
        }

    }

    void Update()
    {
        if (!stopHandlingInputs)
        {
            HandleInputs();
        }

        if (!stopHandlingAnimtion)
        {
            HandleAnimation();
        }
        else
        {
            // While flying, animation handling is replaced by the flight step every frame, which
            // also ends the flight.
            StartAvdancePowerUp();
        }

        anim.SetInteger("state", state);

        CheckIfDied();
        UpdateMeters();
        UpdateSessionTimeNDist();

    }

    void FixedUpdate()
    {
        // Physics-driven jump and gravity changes are skipped while hanging or frozen so they
        // cannot undo the zeroed gravity and velocity.
        if (!hanging && !isPlayerFrozen)
        {
            HandleJump();
        }
    }

    void HandleInputs()
    {
        if (!hanging && !isPlayerFrozen)
        {
            // Triggers a player jump
            if (Input.GetMouseButtonDown(0) && jumpCount < jumpLimit && !IsPointerOverUIObject())
            {
                jump = true;
            }
            else if (Input.GetMouseButtonDown(0) && extraJump && !IsPointerOverUIObject())
            {
                jump = true;
                extraJump = false;
                // Deactivates extra jump icon
                doubleJumpIcon.SetActive(false);
            }

            // Triggers player hold
            if (Input.GetMouseButton(0))
            {
                holding = true;
            }
            else
            {
                holding = false;
            }
        }

        // Triggers pulling up mecanic
        if (Input.GetMouseButtonDown(0) && hanging && !IsPointerOverUIObject())
        {
            // Ignoring taps while PullUp already plays stops a second tap from restarting the
            // animation and unfreezing twice.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("PullUp"))
            {
                anim.Play("PullUp");
                UnfreezePlayer();
            }
        }

    }

    void HandleJump()
    {

        if (jump)
        {
            anim.Play("Jumping");
            state = 2;
            // Velocity is set, not added, so every jump has the same height whatever the current
            // fall speed.
            rb.velocity = jumpForce * Vector2.up;
            jump = false;
            jumpCount++;
        }

        if (holding)
        {
            rb.gravityScale = gravityScale * gravityHoldMultiplier;
        }
        else
        {
            rb.gravityScale = gravityScale;
        }

        // Checked after the hold branch so falling always wins: with defaults, holding gives 0.8x
        // gravity while rising and 1.2x once falling.
        if (rb.velocity.y < 0)
        {
            rb.gravityScale = gravityScale * gravityFallMultiplier;
        }
    }


    void OnCollisionEnter2D(Collision2D collision_)
    {
        if (collision_.collider.tag == "Ground" && !stopCollisions && !isPlayerFrozen)
        {
            // Saves collider
            colliderCol = collision_.collider;

            // Ground Collider's higher height in world
            float topGroundHeight = (collision_.transform.position.y + collision_.collider.offset.y + platformColliderHeight / 2);
            // Ground Collider's lower height in world
            float bottomGroundHeight = (collision_.transform.position.y + collision_.collider.offset.y - platformColliderHeight / 2);

            // Player lower y value is higher than the top of the collider contact position
            if (transform.position.y + playerColOffsetY - colSizeY / 2 >= topGroundHeight - .3f)
            {
                jumpCount = 0;
            }
            // Player higher y value is higher than the botton of the collider contact position
            else if (transform.position.y + playerColOffsetY + colSizeY / 2 > bottomGroundHeight + .05f)
            {
                // Hanging
                ClimbBack(topGroundHeight, transform.position.y);
                FreezePlayer();
                jumpCount = 0;
                hanging = true;
                anim.Play("Hanging");
            }

        }
    }


    /// <summary>
    /// Snaps the player just above the ledge at the stored x plus 0.15, and shifts that x forward
    /// by 0.1 for each climb, so repeated climbs creep right.
    /// </summary>
    void ClimbBack(float TopContactY, float playerYpos)
    {
        transform.position = new Vector3 (playerXpos + 0.15f, (TopContactY + 0.05f), 0);
        playerXpos += 0.1f;
    }


    void HandleAnimation()
    {
        // An exact zero check; any tiny vertical velocity shows falling or jumping instead of
        // running.
        if (rb.velocity.y == 0)
        {
            state = 4; // Running
        }
        else if (rb.velocity.y < 0)
        {
            state = 3; // Falling
        }
        else if (rb.velocity.y > 0)
        {
            state = 2; // Jumping
        }

        if(isDead == true)
        {
            // Falling down animation
            state = 3;
        }
    }


    void OnTriggerEnter2D(Collider2D col)
    {

        switch (col.tag)
        {
            case "Coin":

                // Deactivates coin
                col.transform.parent.gameObject.SetActive(false);

                playerCoins++;
                CurrencyData.TotalCoinsColected++;
                CurrencyData.Coins++;
                CurrencyData.Save();

                // Updates best coins at stats
                if (playerCoins > StatsData.BestCoinsColected)
                {
                    StatsData.BestCoinsColected = playerCoins;
                }

                // Updates coin count (in game text & stats values)
                coinText.text = playerCoins.ToString();
                break;

            case "MagnetPowerUp":

                // Polish
                if (Magnet.activeInHierarchy)
                {
                    Magnet.SetActive(false);
                }

                //Magnet
                col.gameObject.SetActive(false);

                // Magnet activates
                Magnet.SetActive(true);
                // Scale grows 0.1 per radius level from 0.8, e.g. level 2 gives 1.0.
                magnetEffect.transform.localScale = new Vector3(0.8f + 0.1f * upgradesData.magnetRadiusLevel, 0.8f + 0.1f * upgradesData.magnetRadiusLevel, 1);
                magnetEffect.SetActive(true);

                // Powerup (audio)
                DeathNPUP.clip = powerUpAudioClip;
                DeathNPUP.Play();

                // Updates PowerUp count (in game text & stats values)
                StatsData.TotalPowerUpsColected++;
                powerUpsCollected++;

                // Keeps track of the bests power ups collected
                if (powerUpsCollected > StatsData.BestPowerUpsColected)
                {
                    StatsData.BestPowerUpsColected = powerUpsCollected;
                }

                break;

            case "ExtraJumpPowerUp":

                extraJump = true;

                col.gameObject.SetActive(false);

                // Updates PowerUp count (in game text & stats values)
                StatsData.TotalPowerUpsColected++;
                powerUpsCollected++;

                // Powerup (audio)
                DeathNPUP.clip = powerUpAudioClip;
                DeathNPUP.Play();

                // Double jump icon
                doubleJumpIcon.SetActive(true);

                // Keeps track of the bests power ups collected
                if (powerUpsCollected > StatsData.BestPowerUpsColected)
                {
                    StatsData.BestPowerUpsColected = powerUpsCollected;
                }

                break;

            case "AdvancePowerUp":

                //Flying mecanic
                stopHandlingAnimtion = true;
                stopHandlingInputs = true;
                stopCollisions = true;
                // Updates PowerUp count (in game text & stats values)
                StatsData.TotalPowerUpsColected++;
                col.gameObject.SetActive(false);

                anim.Play("Flying");

                // Resetting jumps means the full jump count is available when flight ends.
                jumpCount = 0;

                wing.SetActive(true);

                powerUpsCollected++;

                // Powerup (audio)
                DeathNPUP.clip = powerUpAudioClip;
                DeathNPUP.Play();

                // Keeps track of the bests power ups collected
                if (powerUpsCollected > StatsData.BestPowerUpsColected)
                {
                    StatsData.BestPowerUpsColected = powerUpsCollected;
                }

                break;

            case "AyaCaptured":

                // Sets level loader to go to the aya level
                levelLoader.sceneIndex = 6;
                levelLoader.LoadLevel();

                OptionsData.isAyaRescued = true;
                OptionsData.hasShownPanel19 = false;
                OptionsData.Save();

                MissionsData.hasCompletedMission11 = true;
                MissionsData.Save();
                FadeOut.Play("FadeOut");

                break;

            case "Crystal":

                Destroy(col.gameObject);
                CurrencyData.Crystals++;
                CurrencyData.Save();
                crystalText.SetActive(true);

                break;

            default:
                break;
        }

    }

    void CheckIfDied()
    {
        // if player falls far below the camera, the player dies
        if ((transform.position.y < camTransform.position.y - 20) && isDead == false)
        {
            PauseButton.gameObject.SetActive(false);

            // Panel after death
            DeathNPUP.clip = deathAudioClip;
            DeathNPUP.Play();
            isDead = true;
            DeathSong.Play();
            FreezePlayer();
            deathPanel.SetActive(true);
        }
    }

    public void FreezePlayer()
    {
        rb.gravityScale = 0;
        rb.velocity = Vector2.zero;
        // Freezing also stops the scrolling world by zeroing the shared ground velocity.
        GameSettings.groundVelocity = 0f;
        isPlayerFrozen = true;
    }

    public void UnfreezePlayer()
    {
        rb.gravityScale = gravityScale;
        GameSettings.RecoverGroundVelocity();
        hanging = false;
        isPlayerFrozen = false;
    }

    void UpdateMeters()
    {
        // Distance is half the ground velocity over time, e.g. velocity 10 for 2 s adds 10 m.
        metersRunned += (GameSettings.groundVelocity / 2) * Time.deltaTime;
        StatsData.TotalDistanceTravelled += (GameSettings.groundVelocity / 2) * Time.deltaTime;
        metersText.text = metersRunned.ToString("0") + " m";
    }

    void UpdateSessionTimeNDist() {

        sessionTime += Time.deltaTime;

        if (sessionTime > statsData.SessionTime)
        {
            // Updates session time
            statsData.SessionTime = sessionTime;
        }

        // Checks for best meters
        if (metersRunned>StatsData.BestDistance)
        {
            StatsData.BestDistance = metersRunned;
        }
    }

    void StartAvdancePowerUp()
    {
        // Flight distance is added before speed is forced to 40, so the first frame counts the
        // previous speed; afterwards it is 20 m per second.
        advanceMeters += (GameSettings.groundVelocity / 2) * Time.deltaTime;
        rb.gravityScale = 0;
        rb.velocity = Vector3.zero;

        GameSettings.groundVelocity = 40;

        // Get Player above plaform
        RaycastHit2D hit = Physics2D.Raycast (new Vector2 (transform.position.x + 2, transform.position.y + 10), Vector2.down, 60, groundLayer);

        // Aerial adjustment
        if (hit.collider != null)
        {
            // interpolate keeps growing while ground is found, so the Lerp reaches the target
            // after about 0.67 s and then stays there.
            interpolate += 1.5f * Time.deltaTime;

            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, hit.point.y + 2, transform.position.z), interpolate);
        }
        else
        {
            // starts interpolate at 0
            interpolate = 0;
        }

        // Stops animaton
        if (advanceMeters > AdvancePowerUpMeter)
        {
            wing.SetActive(false);
            stopHandlingAnimtion = false;
            rb.gravityScale = gravityScale;
            GameSettings.RecoverGroundVelocity();
            stopHandlingInputs = false;
            stopCollisions = false;
            advanceMeters = 0;
            interpolate = 0;
            anim.Play("Falling");
        }
    }

    private bool IsPointerOverUIObject()
    {
        // the ray cast appears to require only eventData.position.
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        // Any UI hit counts, so taps on buttons never trigger a jump or pull-up.
        return results.Count > 0;
    }

    /// <summary>
    /// Drops from a ledge: disables the held ground collider, lets the world run again and spends
    /// all jumps so the player cannot jump while falling.
    /// </summary>
    public void FallHanging()
    {
        colliderCol.enabled = false;
        GameSettings.RecoverGroundVelocity();
        isPlayerFrozen = false;
        hanging = false;
        // Without this the player could jump again mid-drop.
        jumpCount = jumpLimit;
    }

    /// <summary>
    /// Re-enables the ledge collider disabled in FallHanging; it must run after FallHanging or
    /// colliderCol is unset.
    /// </summary>
    public void SetColBack()
    {
        colliderCol.enabled = true;
        state = 3;
    }

    // Called right after Awake on the first frame of the script being enabled
    void OnEnable()
    {
        DeathSong.Stop();
    }
}
