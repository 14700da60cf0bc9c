using UnityEngine;

public class Explosion : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// When muted, the clip still plays but at volume 0.
		if (Globals.getMute()) {
			GetComponent<AudioSource>().volume = 0;
		}
		GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
