/*
 * Puts the pieces in things at tempThing's position one at a time. A one-finger drag moves the
 * current piece, and lifting the finger drops it: it plays this object's AudioSource, turns on the
 * piece's 2D physics and brings up the next piece. Once every piece is dropped, it sets
 * count.isCountDown.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour {


    public GameObject[] things;

    public GameObject tempThing;

    public countDown count;

    public float speed;

    int num;

    public bool isHasTouch;

    bool isEnd;

	// Use this for initialization
	void Start ()
    {


        things[num].transform.position = tempThing.transform.position;

        
	}
	
	// Update is called once per frame
	void Update ()
    {

       

        // num equals things.Length right after the last drop, and this check runs before anything
        // reads things[num].
        if (num >= things.Length)
        {
            isEnd = true;
            count.isCountDown=true;
        }

        if (!isEnd)
        {
            if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Moved)
            {
                isHasTouch = true;
                things[num].transform.Translate(new Vector3(Input.touches[0].deltaPosition.x * Time.deltaTime * speed, Input.touches[0].deltaPosition.y * Time.deltaTime * speed, 0));

            }

            // isHasTouch is set only by a Moved touch, so a tap that never moves drops nothing.
            if(isHasTouch&&Input.touchCount==0)
            {
                isHasTouch = false;
                this.gameObject.GetComponent<AudioSource>().Play();
                things[num].GetComponent<Rigidbody2D>().simulated = true;
                num++;
                if (num < things.Length)
                {
                    things[num].transform.position = tempThing.transform.position;
                                   
                }
            }
        }
    }
}
