// The start: plays the garage, the main menu and a level on the engine stand-in, doing the
// engine's part (frames, trigger messages, taps) and printing what each screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

// The garage needs one frame before anything is read, because PlayerLoop.Frame is where new
// behaviours get their Awake, Start and first Update.
var garage = Scenes.Garage();
Scenes.Run(Scenes.frameTime);
Console.WriteLine($"Garage: cash {garage.Total_Cash.text}, camera at {garage.iscamera.transform.position}");
// Index 2 is the third bus. After the next frame the tests expect price 2500, SelectedBus 3 and
// the camera at camera_Position3.
garage.btn_RightLeft_Index = 2;
Scenes.Run(Scenes.frameTime);
Console.WriteLine($"Garage, bus 3: price {garage.Bus_Price.text}, SelectedBus {PlayerPrefs.GetInt("SelectedBus")}, camera at {garage.iscamera.transform.position}");
// Next only records is_level and the scene name, since SceneManager.LoadScene just stores it. That
// is why the start builds the menu itself.
garage.busSelection("Next");
Console.WriteLine($"Garage, Next: is_level {BusSelection.is_level}, scene asked for {SceneManager.requestedScene}");

var menu = Scenes.MainMenu();
var menuAds = GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>();
Scenes.Run(1f);
Console.WriteLine($"Main menu: Unity Ads initialised {Advertisement.isInitialized}, banners {menuAds.bannersRequested}, interstitials requested {menuAds.interstitialsRequested}, loading panel {menu.loadingPanel.activeSelf}, first bus at {menu.Bus_Selection[0].transform.localPosition}");
// Order matters here. Setting hides the main panel, Cross brings it back, and Play shows the
// loading panel and starts the delayed ad and scene request.
foreach (var button in new[] { "Setting", "Cross", "Play" })
{
    menu.btnClickFunction(button);
    Console.WriteLine($"Main menu, {button}: main panel {menu.mainMenuPanel.activeSelf}, setting panel {menu.settingPanel.activeSelf}, loading panel {menu.loadingPanel.activeSelf}");
}
Scenes.Run(2.5f);
Console.WriteLine($"Main menu, 2.5 s later: scene asked for {SceneManager.requestedScene}, interstitials shown {menuAds.interstitialsShown}");

// The level reads these when it starts, so they are set before Level() builds it and runs its
// first frame. Bus 3 picks Bus_texture[2], music 1 starts the music and lets the barrier hit
// sound, and unlock 2 becomes 3 on completing level 1.
PlayerPrefs.SetInt("Level_Number", 1);
PlayerPrefs.SetInt("SelectedBus", 3);
PlayerPrefs.SetInt("music", 1);
PlayerPrefs.SetInt("level_lock_unlock", 2);
var level = Scenes.Level();
var bus = GameObject.FindWithTag("Bus");
var player = GameObject.Find("Player").GetComponent<Collider>();
var door = GameObject.FindWithTag("Door").GetComponent<Animator>();
var first = GameObject.Find("Passenger_1").transform;
var second = GameObject.Find("Passenger_2").transform;
var levelAds = GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>();
// Each reader is called afresh on every Show, so the list reports the current state rather than
// values taken here.
var watched = new (string, Func<object>)[]
{
    ("clock", () => level.time_Text.text),
    ("skin", () => bus.GetComponent<MeshRenderer>().materials[0].mainTexture?.name),
    ("levels on", () => string.Join(" ", level.levels.Select(l => l.activeSelf))),
    ("gameplay music", () => level.gamePlay_Sound.isPlaying),
    ("collision sound", () => GameObject.Find("collision_Sound").GetComponent<AudioSource>().isPlaying),
    ("busStopIndex", () => BusStop.busStopIndex),
    ("stops shown", () => string.Join(" ", level.level_Stops.Select(s => s.activeSelf))),
    ("door button", () => level.Door_button.activeSelf),
    ("door open", () => door.GetBool("OpenDoor")),
    ("passenger 1 at", () => $"({first.position.x:F0}, {first.position.z:F0})"),
    ("passenger 1 walking sound", () => first.gameObject.GetComponent<AudioSource>().isPlaying),
    ("passenger 2 at", () => $"({second.position.x:F0}, {second.position.z:F0})"),
    ("passenger 2 walking sound", () => second.gameObject.GetComponent<AudioSource>().isPlaying),
    ("game complete panel", () => level.GameComplete_Panel.activeSelf),
    ("game over panel", () => level.GameOver_Panel.activeSelf),
    ("interstitials shown", () => levelAds.interstitialsShown),
    ("level_lock_unlock", () => PlayerPrefs.GetInt("level_lock_unlock")),
    ("CashForGun", () => PlayerPrefs.GetInt("CashForGun")),
};
// Keeps the last text printed for each label, so Show prints a line only when a value changes.
var shown = new Dictionary<string, string>();
// Holds the stop the bus is inside, which gets OnTriggerStay before every frame Play runs. It is
// null while the bus is between stops.
GameObject staying = null;

Console.WriteLine("Level 1, bus 3, music on, level 2 unlocked:");
Scenes.Run(Scenes.frameTime);
Show();
Say("the bus hits a barrier");
player.gameObject.SendMessage("OnTriggerEnter", GameObject.FindWithTag("colide").GetComponent<Collider>());
Play(Scenes.frameTime);
for (int i = 0; i < 2; i++)
{
    var stop = level.level_Stops[i];
    Say($"the bus enters stop {i + 1}");
    Scenes.Arrive(stop);
    staying = stop;
    // The door button appears after about four seconds of stays, as the tests show, so ten seconds
    // is only an upper bound.
    Play(10, () => level.Door_button.activeSelf);
    Say("Door tapped");
    level.Panels_Button_Click_Function("Door");
    if (i == 0)
    {
        // Only stop 1 has a CivilianAI passenger, so only here is there a seating to wait for
        // before leaving.
        Play(30, () => CivilianAI.is_Sitting);
        Say("the bus leaves stop 1");
        // Leaving with the passenger seated and the door tapped advances busStopIndex to 1. The
        // two frames after it let the level show stop 2.
        stop.SendMessage("OnTriggerExit", player);
        staying = null;
        Play(2 * Scenes.frameTime);
    }
}
// The bus stays in stop 2, where the tests see completion about 16.5 seconds after entering. The
// extra second prints what follows.
Play(20, () => level.GameComplete_Panel.activeSelf);
Play(1);

// Runs the frames, sending OnTriggerStay while the bus stays in a stop, and prints what changes.
void Play(float seconds, Func<bool> until = null)
{
    Scenes.Run(seconds, until, () =>
    {
        // Show runs before every frame, printing what the previous frame changed, and once more
        // after the last frame.
        Show();
        staying?.SendMessage("OnTriggerStay", player);
    });
    Show();
}

void Show()
{
    foreach (var (label, value) in watched)
    {
        string now = $"{value()}";
        // A label not yet in shown is always printed the first time.
        if (!shown.TryGetValue(label, out string before) || before != now)
            Console.WriteLine($"  {Time.time,6:F2} s  {label}: {now}");
        shown[label] = now;
    }
}

void Say(string what) => Console.WriteLine($"  {Time.time,6:F2} s  -- {what}");
