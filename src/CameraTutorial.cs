/*
 * Eases the camera toward the player plus a fixed offset, keeping the player toward the lower-left
 * of the view. Following pauses while the player is below a floor height. Each physics step
 * refreshes that floor from ground found by a downward raycast ahead of the player, and Update
 * sets the flag that FixedUpdate reads.
 */
using UnityEngine;

public class CameraTutorial : MonoBehaviour
{
    public Camera cam;
    public Transform Player;
    public float minHeightOfCamera;
    public LayerMask groundLayer;
    public float smoothSpeed;
    public AudioSource windAudioSource;
    public Vector3 offset;

    bool follow = true;

    /// <summary>
    /// Floor height used until the first raycast hits ground.
    /// </summary>
    float minHeightSet = -5;
    private void Update()
    {
        if (Player.position.y < minHeightSet)
        {
            follow = false;
        }
        else
        {
            follow = true;
        }
    }

    private void FixedUpdate()
    {
        if (follow == true)
        {
            FollowPlayer();
        }

        SetMinHeight();
    }

    void FollowPlayer()
    {
        // Half the view's width and height are added so the player ends up toward the lower-left
        // corner.
        Vector3 targetPos = Player.position + offset + new Vector3(2 * cam.orthographicSize * cam.aspect / 2, 2 * cam.orthographicSize / 2, 0);

        Vector3 smoothedPos = Vector3.Lerp(transform.position, targetPos, smoothSpeed * Time.deltaTime);
        transform.position = smoothedPos;
    }
    void SetMinHeight()
    {
        RaycastHit2D ray = Physics2D.Raycast(new Vector2(Player.position.x + 8, Player.position.y + 10), Vector2.down, 20, groundLayer);
        if (ray.collider != null)
        {
            minHeightSet = ray.point.y + minHeightOfCamera;
        }
    }
}
