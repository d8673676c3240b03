using UnityEngine;

public class CoqueiroOffset : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A random playback speed so copies of this object do not animate in step.
        GetComponent<Animator>().speed = Random.Range(0.9f, 1.1f);
    }
}
