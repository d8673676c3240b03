/*
 * Plays a random footstep clip or the jump clip on one AudioSource, so each new sound replaces the
 * one playing.
 */
using UnityEngine;

public class FootStepsSound : MonoBehaviour {

    //Vars
    public AudioSource audioSource;
    public AudioClip[] footSteps;
    public AudioClip jumpSound;

    //functions
    public void StepSound()
    {
        audioSource.clip = GetRandomAudio();
        audioSource.Play();
    }

    public void JumpSound()
    {
        audioSource.clip = jumpSound;
        audioSource.Play();
    }

    //other functions below

    AudioClip GetRandomAudio()
    {
        // The integer Range excludes its upper bound, so it covers every index.
        return footSteps[Random.Range(0, footSteps.Length)];
    }
}
