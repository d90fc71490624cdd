using UnityEngine;

public class isQuit : MonoBehaviour {


	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Escape is the Android back button, so back exits the app from any scene holding this.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

	}
}
