/*
 * Every changeRate seconds, compares the object's position with the one stored at the last check.
 * If it moved, afraid is shown, happy is hidden and the new position is stored. Otherwise happy is
 * shown.
 */
using UnityEngine;

public class touchFace : MonoBehaviour {

    Vector3 pos;

    public GameObject afraid;

    public GameObject happy;

    public float changeRate;

    // Use this for initialization
    void Start ()
    {
        pos = this.transform.position;
        InvokeRepeating("beginChange", 0, changeRate);
	}
	
	// Update is called once per frame
	void Update ()
    {
        
        
	}

    void beginChange()
    {
        if (this.transform.position != pos)
        {
            afraid.SetActive(true);
            happy.SetActive(false);
            pos = this.transform.position;
        }
        else
        {
            afraid.SetActive(false);
            happy.SetActive(true);
        }

    }
}
