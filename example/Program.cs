// The host's part, as Unity would do it: builds the menu and level 001 as their scenes would, runs
// frames and feeds touches through the stand-in of the Unity engine in stubs/.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays level 001 once: builds what the menu and level scenes would hold, drags and drops three
// pieces with touch frames, waits out the countdown, takes the next-level button, then rebuilds
// the menu and holds the back key until quitting fires. Objects are created only after each load,
// because a load empties the scene list that Engine.Frame walks.
const float frame = 0.02f;
bool quit = false;
// Application.Quit here only raises this event, so the last loop polls the flag.
Application.quitting += () => quit = true;

Menu().LoadOne();
Console.WriteLine("loading level " + Application.loadedLevelName);

CameraDrag drag = new GameObject("Main Camera").AddComponent<CameraDrag>();
drag.gameObject.AddComponent<AudioSource>();
drag.speed = 1;
drag.tempThing = new GameObject("spawn");
drag.tempThing.transform.position = new Vector3(0, 5, 0);
drag.things = new GameObject[3];
for (int i = 0; i < drag.things.Length; i++)
{
    GameObject piece = drag.things[i] = new GameObject("piece " + i);
    piece.AddComponent<Rigidbody2D>().simulated = false;
    touchFace face = piece.AddComponent<touchFace>();
    face.changeRate = 0.1f;
    face.afraid = new GameObject("afraid");
    face.happy = new GameObject("happy");
}
faceChange blink = drag.things[0].AddComponent<faceChange>();
blink.openTime = 3;
blink.closeTime = 0.2f;
blink.Eye = new GameObject("eye");

// Linked to the camera so the last drop can start it; the win panel carries the next-level button.
countDown count = drag.count = new GameObject("trigger").AddComponent<countDown>();
count.gameObject.AddComponent<AudioSource>();
count.time = 3;
count.txt = new GameObject("text").AddComponent<Text>();
count.image = Panel("image");
count.win = Panel("win");
count.lose = Panel("lose");
count.nowNum = count.win.AddComponent<buttonEvent>();
count.nowNum.sceneNum = 1;

for (int i = 0; i < drag.things.Length; i++)
{
    GameObject piece = drag.things[i];
    // The x delta 10*(i-1) is -10, 0 and +10 for pieces 0, 1 and 2.
    for (int f = 0; f < 10; f++)
        Engine.Frame(frame, KeyCode.None, new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10 * (i - 1), -20) });
    Console.WriteLine($"{piece.name} dragged, face {Face(piece)}");
    for (int f = 0; f < 20; f++)
        Engine.Frame(frame);
    Console.WriteLine($"{piece.name} dropped at {piece.transform.position}, face {Face(piece)}");
}

string shown = null;
// Ends once the countdown deactivates its own object, as it does on a win.
while (count.gameObject.activeSelf)
{
    Engine.Frame(frame);
    if (count.txt.text != shown)
        Console.WriteLine("countdown " + (shown = count.txt.text));
}
Console.WriteLine($"win shown {count.win.activeSelf}, lose shown {count.lose.activeSelf}, saved level {PlayerPrefs.GetInt("save", 1)}");

count.nowNum.LoadNext();
Console.WriteLine("loading level " + Application.loadedLevelName);
// After a win on level 1 the save is 2, so this menu should unlock buttons 1 and 2.
Menu();
new GameObject("quit").AddComponent<isQuit>();
while (!quit)
    Engine.Frame(frame, KeyCode.Escape);
Console.WriteLine("back key: Application.Quit called");

buttonEvent Menu()
{
    Button[] buttons = Enumerable.Range(1, 15).Select(n => new GameObject(n.ToString()) { tag = "Chose" }.AddComponent<Button>()).ToArray();
    foreach (Button button in buttons)
        button.interactable = false;
    buttonEvent chose = Panel("chose").AddComponent<buttonEvent>();
    chose.showChose();
    Console.WriteLine("interactable levels: " + string.Join(" ", buttons.Where(b => b.interactable).Select(b => b.gameObject.name)));
    return chose;
}

// Starts inactive, so Engine.Frame runs no Start or Update on its scripts until it is shown.
GameObject Panel(string name)
{
    GameObject go = new GameObject(name);
    go.SetActive(false);
    return go;
}

string Face(GameObject piece)
{
    return piece.GetComponent<touchFace>().afraid.activeSelf ? "afraid" : "happy";
}
