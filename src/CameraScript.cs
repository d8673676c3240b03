/*
 * Moves the camera after the player and widens the view as the player covers distance. Start turns
 * the begin and final camera size and offset into straight-line formulas of the form value = start
 * + slope * metersRunned, with the final values reached at camFinalSizeMeters. Each physics step
 * updates the offset, eases the camera toward the player and resizes the camera. Following pauses
 * while the player is below a floor height that a ground raycast ahead of the player keeps
 * updating. Update sets the follow flag and FixedUpdate reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraScript : MonoBehaviour
{
    public Camera cam;
    public Transform Player;
    public float minHeightOfCamera;
    public LayerMask groundLayer;
    public Text metersText;
    public PlayerScript playerScript;
    public Vector3 beginOffset, finalOffset;
    public float camFinalSize = 7, camBeginSize = 4;
    public int camFinalSizeMeters = 1000;
    public float smoothSpeed;
    public AudioSource windAudioSource;

    bool follow = true;

    float minHeightSet = -5;

    /// <summary>
    /// Intercept and slope pairs: a/b for camera size, a1/b1 for offset x and a2/b2 for offset y,
    /// all per meter run.
    /// </summary>
    float a, b, a1, b1, a2, b2;
    bool updateScreenSize = true;
    Vector3 offset;
    private void Start()
    {
        a = camBeginSize;
        // With camBeginSize 4, camFinalSize 7 and 1000 meters, b is 0.003, so at 500 meters the
        // size is 4 + 1.5 = 5.5.
        b = (camFinalSize - a) / camFinalSizeMeters;

        a1 = beginOffset.x;
        b1 = (finalOffset.x - a1) / camFinalSizeMeters;

        a2 = beginOffset.y;
        b2 = (finalOffset.y - a2) / camFinalSizeMeters;
    }
    private void Update()
    {
        if(Player.position.y < minHeightSet) {
            follow = false;
        }
        else {
            follow = true;
        }
    }

    private void FixedUpdate()
    {
        // UpdateOffset runs before FollowPlayer so the target uses this step's offset.
        if(updateScreenSize == true) {
            UpdateOffset();
        }
        if(follow == true) {
            FollowPlayer();
        }

        SetMinHeight();
        if(updateScreenSize == true) {
            SetCameraSize();
        }
    }

    void FollowPlayer()
    {
        // The added vector is half the view's width and height, which places the player toward the
        // lower-left of the view, shifted further by offset.
        Vector3 targetPos = Player.position + offset + new Vector3(2 * cam.orthographicSize * cam.aspect / 2, 2 * cam.orthographicSize / 2, 0);

        // Lerp moves the camera a fraction of the remaining distance each step. Inside
        // FixedUpdate, Time.deltaTime returns the fixed step length.
        Vector3 smoothedPos = Vector3.Lerp(transform.position, targetPos, smoothSpeed * Time.deltaTime);
        transform.position = smoothedPos;
    }
    void SetMinHeight()
    {
        // Casts 20 units straight down from 8 units ahead of and 10 units above the player, so
        // only ground within 10 units above or below the player's height is found. With no hit,
        // the previous floor is kept.
        RaycastHit2D ray = Physics2D.Raycast(new Vector2(Player.position.x + 8, Player.position.y + 10), Vector2.down, 20, groundLayer);
        if(ray.collider != null) {
            minHeightSet = ray.point.y + minHeightOfCamera;
        }
    }
    void SetCameraSize()
    {
        cam.orthographicSize = a + b * playerScript.metersRunned;
        // Once the size passes camFinalSize, both resizing and offset updates stop and keep their
        // last values.
        if(cam.orthographicSize > camFinalSize) {
            updateScreenSize = false;
        }
    }
    void UpdateOffset()
    {
        offset = new Vector3(a1 + b1* playerScript.metersRunned, a2 + b2 * playerScript.metersRunned, beginOffset.z);
    }
}
