/*
 * Either reloads the current scene or revives the player. Reviving drops the player 10 units above
 * the camera at this object's x and clears death, jumps and velocity. It then hides this object
 * and restores the ground speed, the time scale and the pause button.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartAnimationScript : MonoBehaviour {

    public GameObject player;
    public Button pauseButton;

    Rigidbody2D playerRb;
    PlayerScript playerScript;

    private void Start()
    {
        playerRb = player.GetComponent<Rigidbody2D>();
        playerScript = player.GetComponent<PlayerScript>();

    }

    public void RestartLevel() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void ReviveLevel() {
        player.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y+10, transform.position.z);

        playerScript.enabled = true;
        playerScript.isDead = false;
        playerScript.jumpCount = 0;

        playerRb.velocity = Vector2.zero;

        playerScript.GetComponent<Animator>().Play("Falling");
        playerScript.UnfreezePlayer();

        // Deactivating does not stop this method; the lines below still run.
        gameObject.SetActive(false);

        GameSettings.groundVelocity = GameSettings.storedGroundVelocity;
        Time.timeScale = 1;

        pauseButton.gameObject.SetActive(true);
    }
}
