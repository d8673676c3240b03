using UnityEngine;

public class ButtonSounds : MonoBehaviour
{
    public AudioSource audioSource;

    public void ButtonSound()
    {
        audioSource.Play();
    }
}
