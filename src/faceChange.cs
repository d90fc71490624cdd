using UnityEngine;

public class faceChange : MonoBehaviour {


    public float closeTime;

    public float openTime;

    public GameObject Eye;
    


	// Use this for initialization
	void Start ()
    {        
        // First blink comes after openTime, then every openTime; closeTime should be shorter than
        // openTime or blinks overlap.
        InvokeRepeating("ChangeOpen", openTime, openTime);
	}
	
	// Update is called once per frame
	void Update ()
    {

    }

    void ChangeOpen()
    {
        Eye.SetActive(false);
        Invoke("ChangeClose", closeTime);

    }

    void ChangeClose()
    {
        Eye.SetActive(true);
       
    }

}
