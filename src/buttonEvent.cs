/*
 * Holds the handlers for UI buttons. They show or hide this object, open a level-select panel that
 * unlocks buttons by saved progress, load scenes by fixed names, and go forward or replay based on
 * sceneNum. Progress is read from the PlayerPrefs key "save", which countDown raises after a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonEvent : MonoBehaviour {

    /// <summary>
    /// The current level's number. LoadNext handles 1 to 14 and LoadThis handles 1 to 15; any other
    /// value loads nothing.
    /// </summary>
    public int sceneNum;

	public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void showChose()
    {
        gameObject.SetActive(true);
        // The default of 1 keeps the first level open when nothing has been saved yet.
        int save = PlayerPrefs.GetInt("save", 1);
        // Each tagged button must be named with a plain integer, or int.Parse throws. Each button
        // is judged by its own number, whatever order FindGameObjectsWithTag returns them in.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Chose");
        // Buttons are only ever made interactable here and never disabled, so buttons above save
        // keep whatever state the scene gave them.
        foreach (GameObject go in gos)
        {
            // With save = 3 buttons up to and including "3" become interactable.
            if (int.Parse(go.name) <= save)
            {
                go.GetComponent<Button>().interactable = true;
            }
        }
    }
    /// <summary>
    /// Scene names are three-digit strings padded with zeros, "000" to "015". Loading by name needs
    /// each scene to be listed in the build settings.
    /// </summary>
    public void LoadZero()
    {
        Application.LoadLevel("000");
    }
    public void LoadOne()
    {
        Application.LoadLevel("001");
    }
    public void LoadTwo()
    {
        Application.LoadLevel("002");
    }
    public void LoadThree()
    {
        Application.LoadLevel("003");
    }
    public void LoadFour()
    {
        Application.LoadLevel("004");
    }
    public void LoadFive()
    {
        Application.LoadLevel("005");
    }
    public void LoadSix()
    {
        Application.LoadLevel("006");
    }
    public void LoadSeven()
    {
        Application.LoadLevel("007");
    }
    public void LoadEight()
    {
        Application.LoadLevel("008");
    }
    public void LoadNine()
    {
        Application.LoadLevel("009");

    }
    public void LoadTen()
    {
        Application.LoadLevel("010");
    }
    public void LoadElevent()
    {
        Application.LoadLevel("011");
    }
    public void LoadTwelve()
    {
        Application.LoadLevel("012");
    }
    public void LoadThirteen()
    {
        Application.LoadLevel("013");
    }
    public void LoadFourteen()
    {
        Application.LoadLevel("014");
    }
    public void LoadFifteen()
    {
        Application.LoadLevel("015");
    }

    /// <summary>
    /// The checks are separate ifs rather than else-if, but at most one of them can match. For
    /// example, sceneNum 3 loads "004". sceneNum 15 has no next level and does nothing.
    /// </summary>
    public void LoadNext()
    {
        if (sceneNum == 1)
            Application.LoadLevel("002");
        if (sceneNum == 2)
            Application.LoadLevel("003");
        if (sceneNum == 3)
            Application.LoadLevel("004");
        if (sceneNum == 4)
            Application.LoadLevel("005");
        if (sceneNum == 5)
            Application.LoadLevel("006");
        if (sceneNum == 6)
            Application.LoadLevel("007");
        if (sceneNum == 7)
            Application.LoadLevel("008");
        if (sceneNum == 8)
            Application.LoadLevel("009");
        if (sceneNum == 9)
            Application.LoadLevel("010");
        if (sceneNum == 10)
            Application.LoadLevel("011");
        if (sceneNum == 11)
            Application.LoadLevel("012");
        if (sceneNum == 12)
            Application.LoadLevel("013");
        if (sceneNum == 13)
            Application.LoadLevel("014");
        if (sceneNum == 14)
            Application.LoadLevel("015");
    }
    /// <summary>
    /// Reloads the current level. For example, sceneNum 7 loads "007".
    /// </summary>
    public void LoadThis()
    {
        if (sceneNum == 1)
            Application.LoadLevel("001");
        if (sceneNum == 2)
            Application.LoadLevel("002");
        if (sceneNum == 3)
            Application.LoadLevel("003");
        if (sceneNum == 4)
            Application.LoadLevel("004");
        if (sceneNum == 5)
            Application.LoadLevel("005");
        if (sceneNum == 6)
            Application.LoadLevel("006");
        if (sceneNum == 7)
            Application.LoadLevel("007");
        if (sceneNum == 8)
            Application.LoadLevel("008");
        if (sceneNum == 9)
            Application.LoadLevel("009");
        if (sceneNum == 10)
            Application.LoadLevel("010");
        if (sceneNum == 11)
            Application.LoadLevel("011");
        if (sceneNum == 12)
            Application.LoadLevel("012");
        if (sceneNum == 13)
            Application.LoadLevel("013");
        if (sceneNum == 14)
            Application.LoadLevel("014");
        if (sceneNum == 15)
            Application.LoadLevel("015");
    }

    /// <summary>
    /// Application.Quit has no effect while running in the editor.
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }
}
