/*
 * Runs the end-of-level countdown once CameraDrag sets isCountDown. Every second it lowers time,
 * shows it and plays a sound, and at zero it shows win and may unlock the next level. If something
 * enters this object's 2D trigger first, lose is shown instead and the countdown stops.
 */
using UnityEngine;
using UnityEngine.UI;
public class countDown : MonoBehaviour {

    public bool isCountDown;

    public float time;

    public Text txt;

    public GameObject win;
    public GameObject lose;
    public buttonEvent nowNum;

    public GameObject image;
    bool isFirst=true;

	// Use this for initialization
	void Start ()
    {
       
    }
	
	// Update is called once per frame
	void Update ()
    {
        
            // isCountDown stays true on later frames, so isFirst makes InvokeRepeating start only
            // once.
            if (isCountDown&&isFirst)
            {
                image.SetActive(true);
                isFirst = false;
            InvokeRepeating("beginCountDown", 0, 1);
            }

        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        lose.SetActive(true);
        this.gameObject.SetActive(false);
        txt.gameObject.SetActive(false);
        image.SetActive(false);
        CancelInvoke();
    }

    void beginCountDown()
    {
        time--;
        txt.text = time.ToString();
        this.gameObject.GetComponent<AudioSource>().Play();
        // For example, time 3 shows 2, 1 and then 0, and the win comes on the third tick.
        if (time<=0)
        {
            win.SetActive(true);
            txt.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
            image.SetActive(false);
            CancelInvoke();
            int save = PlayerPrefs.GetInt("save", 1);
            // Progress moves up only when the level just beaten is the highest unlocked one, with
            // a cap of 15. Replaying an earlier level leaves it unchanged.
            if (save == nowNum.sceneNum&&save!=15)
            {
                PlayerPrefs.SetInt("save", save + 1);
            }
        }
    }
}
