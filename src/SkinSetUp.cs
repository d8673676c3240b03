using UnityEngine;

/// <summary>
/// Has no behaviour; its Unity message methods are empty.
/// </summary>
public class SkinSetUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
