using UnityEngine;

public class CoinParticle : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The particle object removes itself 0.3 seconds after it spawns.
        Destroy(transform.gameObject, .3f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
