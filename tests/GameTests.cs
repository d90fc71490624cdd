/*
 * Checks the game scripts by building their objects by hand and asserting object states, texts,
 * PlayerPrefs and loaded level names after frames. The constructor gives each test an empty scene
 * and cleared PlayerPrefs. Time.time is not reset, so every timing is relative to the test's first
 * frame. Tests run one at a time because the scene list, Time, Input, PlayerPrefs and
 * Application's event are static and shared.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the objects as a level's scene would and runs frames through Engine.Frame;
// frame lengths are powers of two so that Time.time stays exact.
public class GameTests
{
    static readonly Vector3 spawn = new Vector3(0, 4, 0);

    /// <summary>
    /// xUnit builds a new instance per test, so this runs before each one; LoadLevel(null) empties
    /// the scene list, so earlier tests' scripts get no more frames.
    /// </summary>
    public GameTests()
    {
        Application.LoadLevel(null);
        PlayerPrefs.DeleteAll();
    }

    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Wired like the host's level: nowNum is the panel whose sceneNum sets what a win saves.
    /// </summary>
    static countDown Timer(int level, float time)
    {
        countDown count = new GameObject("count").AddComponent<countDown>();
        count.gameObject.AddComponent<AudioSource>();
        count.time = time;
        count.txt = new GameObject("txt").AddComponent<Text>();
        count.image = Hidden("image");
        count.win = Hidden("win");
        count.lose = Hidden("lose");
        count.nowNum = new GameObject("panel").AddComponent<buttonEvent>();
        count.nowNum.sceneNum = level;
        return count;
    }

    static CameraDrag Level(int pieces)
    {
        CameraDrag drag = new GameObject("camera").AddComponent<CameraDrag>();
        drag.gameObject.AddComponent<AudioSource>();
        drag.speed = 2;
        drag.count = Timer(1, 3);
        drag.tempThing = new GameObject("spawn");
        drag.tempThing.transform.position = spawn;
        drag.things = Enumerable.Range(0, pieces).Select(i => new GameObject("piece")).ToArray();
        foreach (GameObject piece in drag.things)
            piece.AddComponent<Rigidbody2D>().simulated = false;
        return drag;
    }

    static Touch Moved(float x, float y)
    {
        return new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(x, y) };
    }

    [Fact]
    public void PiecesAreDraggedAndDroppedOneAtATime()
    {
        CameraDrag drag = Level(2);
        // The first frame starts the scripts and puts piece 0 at the spawn point.
        Engine.Frame(0.25f);
        Assert.Equal(spawn, drag.things[0].transform.position);
        // Here the delta (4, -2) becomes an offset of (2, -1): from (0, 4, 0) to (2, 3, 0).
        Engine.Frame(0.25f, KeyCode.None, Moved(4, -2));
        Assert.Equal(new Vector3(2, 3, 0), drag.things[0].transform.position);
        Assert.False(drag.things[0].GetComponent<Rigidbody2D>().simulated);
        // A frame with no touch after a move drops the piece: physics on, sound played, next piece
        // at the spawn.
        Engine.Frame(0.25f);
        Assert.True(drag.things[0].GetComponent<Rigidbody2D>().simulated);
        Assert.True(drag.gameObject.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(spawn, drag.things[1].transform.position);
        Engine.Frame(0.25f, KeyCode.None, Moved(1, 1));
        Engine.Frame(0.25f);
        // One empty frame after the last move the countdown is still off; after a second empty
        // frame it runs.
        Assert.False(drag.count.isCountDown);
        Engine.Frame(0.25f);
        Assert.True(drag.things[1].GetComponent<Rigidbody2D>().simulated);
        Assert.True(drag.count.isCountDown);
    }

    [Fact]
    public void TapWithoutMovementDropsNothing()
    {
        CameraDrag drag = Level(1);
        Engine.Frame(0.25f, KeyCode.None, new Touch { phase = TouchPhase.Began });
        Engine.Frame(0.25f);
        Assert.False(drag.things[0].GetComponent<Rigidbody2D>().simulated);
        Assert.False(drag.gameObject.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void CountdownWinsAtZeroAndUnlocksTheNextLevel()
    {
        countDown count = Timer(1, 3);
        count.isCountDown = true;
        // The assertions follow a tick in the first frame and one each second after: at 0.5 s the
        // text reads 2, at 1.5 s it reads 1, and the tick at 2.5 s reaches 0 and shows win.
        Engine.Frame(0.5f);
        Assert.True(count.image.activeSelf);
        Assert.Equal("2", count.txt.text);
        Assert.True(count.gameObject.GetComponent<AudioSource>().isPlaying);
        Engine.Frame(0.5f);
        Assert.Equal("2", count.txt.text);
        Engine.Frame(0.5f);
        Assert.Equal("1", count.txt.text);
        Assert.False(count.win.activeSelf);
        Engine.Frame(1);
        Assert.True(count.win.activeSelf);
        Assert.False(count.gameObject.activeSelf || count.txt.gameObject.activeSelf || count.image.activeSelf);
        // Winning level 1 saves 1 + 1 = 2.
        Assert.Equal(2, PlayerPrefs.GetInt("save", 1));
    }

    [Theory]
    [InlineData(1, 3)]
    [InlineData(15, 15)]
    public void WinningAnOldLevelOrTheLastLeavesTheSave(int level, int save)
    {
        // Level 1 won with save 3 keeps 3, and level 15 won with save 15 does not write 16.
        PlayerPrefs.SetInt("save", save);
        countDown count = Timer(level, 1);
        count.isCountDown = true;
        Engine.Frame(1);
        Assert.True(count.win.activeSelf);
        Assert.Equal(save, PlayerPrefs.GetInt("save", 1));
    }

    [Fact]
    public void PieceInTheTriggerLosesAndNoWinFollows()
    {
        countDown count = Timer(1, 2);
        count.isCountDown = true;
        Engine.Frame(0.5f);
        // SendMessage hands the collider to OnTriggerEnter2D, as a piece touching the trigger
        // would.
        count.gameObject.SendMessage("OnTriggerEnter2D", new GameObject("piece").AddComponent<Collider2D>());
        // Two more seconds pass the point where a 2 s countdown would have won; the text stays at
        // 1 and the save at 1.
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.True(count.lose.activeSelf);
        Assert.False(count.win.activeSelf || count.image.activeSelf || count.txt.gameObject.activeSelf);
        Assert.Equal("1", count.txt.text);
        Assert.Equal(1, PlayerPrefs.GetInt("save", 1));
    }

    [Fact]
    public void LevelSelectUnlocksButtonsUpToTheSave()
    {
        PlayerPrefs.SetInt("save", 3);
        // Names are out of order, so the match must go by button name, not position: with save 3,
        // buttons 2, 1 and 3 unlock.
        Button[] buttons = new[] { 2, 5, 1, 4, 3 }.Select(i => new GameObject(i.ToString()) { tag = "Chose" }.AddComponent<Button>()).ToArray();
        foreach (Button button in buttons)
            button.interactable = false;
        buttonEvent chose = Hidden("chose").AddComponent<buttonEvent>();
        chose.showChose();
        Assert.True(chose.gameObject.activeSelf);
        Assert.Equal(new[] { true, false, true, false, true }, buttons.Select(b => b.interactable));
    }

    [Fact]
    public void PanelsShowAndHide()
    {
        buttonEvent panel = Hidden("panel").AddComponent<buttonEvent>();
        panel.Show();
        Assert.True(panel.gameObject.activeSelf);
        panel.Hide();
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void LevelButtonsOpenTheirScenes()
    {
        buttonEvent menu = new GameObject("menu").AddComponent<buttonEvent>();
        // Index i must load the scene named i in three digits, 0 giving 000 and 15 giving 015.
        Action[] loads = { menu.LoadZero, menu.LoadOne, menu.LoadTwo, menu.LoadThree, menu.LoadFour, menu.LoadFive,
            menu.LoadSix, menu.LoadSeven, menu.LoadEight, menu.LoadNine, menu.LoadTen, menu.LoadElevent,
            menu.LoadTwelve, menu.LoadThirteen, menu.LoadFourteen, menu.LoadFifteen };
        for (int i = 0; i < loads.Length; i++)
        {
            loads[i]();
            Assert.Equal(i.ToString("000"), Application.loadedLevelName);
        }
    }

    [Fact]
    public void NextAndRetryFollowSceneNumAndLevelFifteenHasNoNext()
    {
        buttonEvent panel = new GameObject("panel").AddComponent<buttonEvent>();
        for (panel.sceneNum = 1; panel.sceneNum <= 15; panel.sceneNum++)
        {
            panel.LoadThis();
            Assert.Equal(panel.sceneNum.ToString("000"), Application.loadedLevelName);
            panel.LoadNext();
            // LoadNext goes to sceneNum + 1, except that 15 stays on 015.
            Assert.Equal(Math.Min(panel.sceneNum + 1, 15).ToString("000"), Application.loadedLevelName);
        }
    }

    [Fact]
    public void QuitButtonAndBackKeyQuit()
    {
        int quits = 0;
        Application.quitting += () => quits++;
        new GameObject("menu").AddComponent<buttonEvent>().Quit();
        Assert.Equal(1, quits);
        new GameObject("quit").AddComponent<isQuit>();
        // A frame without Escape starts isQuit but does not quit; the Escape frame does.
        Engine.Frame(1);
        Assert.Equal(1, quits);
        Engine.Frame(1, KeyCode.Escape);
        Assert.Equal(2, quits);
    }

    [Fact]
    public void EyeClosesAfterOpenTimeForCloseTime()
    {
        faceChange face = new GameObject("face").AddComponent<faceChange>();
        face.openTime = 2;
        face.closeTime = 0.5f;
        face.Eye = new GameObject("eye");
        // Start runs at the first frame, so the eye shuts 2 s later at the third frame and opens
        // again 0.5 s after that.
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.True(face.Eye.activeSelf);
        Engine.Frame(1);
        Assert.False(face.Eye.activeSelf);
        Engine.Frame(0.5f);
        Assert.True(face.Eye.activeSelf);
    }

    [Fact]
    public void FaceIsAfraidWhileItsPieceMoves()
    {
        touchFace face = new GameObject("piece").AddComponent<touchFace>();
        face.changeRate = 1;
        face.afraid = new GameObject("afraid");
        face.happy = new GameObject("happy");
        // Each frame is one changeRate long: the first is happy, the one after a 1-unit move is
        // afraid, and the next, with no move, is happy again.
        Engine.Frame(1);
        Assert.True(face.happy.activeSelf && !face.afraid.activeSelf);
        face.transform.Translate(new Vector3(1, 0, 0));
        Engine.Frame(1);
        Assert.True(face.afraid.activeSelf && !face.happy.activeSelf);
        Engine.Frame(1);
        Assert.True(face.happy.activeSelf && !face.afraid.activeSelf);
    }
}
