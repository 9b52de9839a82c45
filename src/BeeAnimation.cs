using UnityEngine;

/// <summary>
/// Cycles the renderer's main texture through the first six BAnim frames, one frame every 0.1
/// seconds.
/// </summary>
public class BeeAnimation : MonoBehaviour {

    public Texture2D[] BAnim;
    float B_timespan = .1f;
    float BTime;

    int b;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        BTime = BTime + Time.deltaTime;
        if (BTime >= B_timespan)
        {
            BTime = 0;
            b = (b + 1) % 6;
            transform.renderer.material.mainTexture = BAnim[b];
          
        }
	
    }
}
