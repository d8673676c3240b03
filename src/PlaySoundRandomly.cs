/*
 * Plays a random clip from the list at random whole-second intervals.
 */
using UnityEngine;

public class PlaySoundRandomly : MonoBehaviour {

    public int minTimeBetween;
    public int maxTimeBetween;
    public AudioSource audioSource;
    public AudioClip[] audioClips;

    int timeBetween;
    float count;

    // Use this for initialization
    void Start () {
        // The + 1 makes maxTimeBetween inclusive: 5 and 10 give 5 to 10 seconds.
        timeBetween = Random.Range(minTimeBetween, maxTimeBetween + 1);
	}
	
	void FixedUpdate () {
        count += Time.deltaTime;

		if(count > timeBetween)
        {
            timeBetween = Random.Range(minTimeBetween, maxTimeBetween + 1);
            count = 0;

            audioSource.clip = audioClips[Random.Range(0, audioClips.Length)];
            audioSource.Play();
        }
	}
}
