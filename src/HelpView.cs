using UnityEngine;

public class HelpView : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Returns to the MainMenu scene, which must be in the build settings.
    /// </summary>
    public void BackFromhelp()
    {
        Application.LoadLevel("MainMenu");
    }
}
