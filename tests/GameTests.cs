// Each test builds its scene as the start does, plays it through the stand-in's frames, trigger
// messages and button calls, and reads the result from the game's objects.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so this resets before each one what the engine classes
    /// keep. timeScale matters because a paused level leaves it at 0. Static fields of the game's
    /// own classes are left to the scenes.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.requestedScene = null;
        Advertisement.isInitialized = false;
        Time.timeScale = 1;
    }

    static void Frame() => Scenes.Run(Scenes.frameTime);

    static GoogleMobileAdsDemoScript Ads() => GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>();

    /// <summary>
    /// The level reads Level_Number when it starts, so it is set before building. The one frame
    /// runs the pending Awake and Start calls.
    /// </summary>
    static GameManager Level(int levelNumber = 1)
    {
        PlayerPrefs.SetInt("Level_Number", levelNumber);
        var level = Scenes.Level();
        Frame();
        return level;
    }

    // Keeps the bus inside the stop's trigger for the given seconds.
    static void Stay(GameObject stop, Collider player, float seconds) =>
        Scenes.Run(seconds, null, () => stop.SendMessage("OnTriggerStay", player));

    [Fact]
    public void GarageOpensWithSeededCashAndKeepsItLater()
    {
        // With PlayerPrefs emptied, the garage seeds 300 cash, marks bus 0 as owned and starts the
        // camera at the first point.
        var garage = Scenes.Garage();
        Frame();
        Assert.Equal("300", garage.Total_Cash.text);
        Assert.Equal(300, PlayerPrefs.GetInt("Bus Selection Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("BuyBus_0"));
        Assert.Equal(garage.camera_Position1.position, garage.iscamera.transform.position);
        Assert.False(BusSelection.is_level);

        // A cash value already stored is not overwritten by the next garage.
        PlayerPrefs.SetInt("Bus Selection Cash", 450);
        garage = Scenes.Garage();
        Frame();
        Assert.Equal("450", garage.Total_Cash.text);
    }

    [Fact]
    public void GarageBrowsingShowsPriceAndCameraAndIgnoresOtherIndices()
    {
        var garage = Scenes.Garage();
        Frame();
        Assert.True(garage.Selected_Button.activeSelf);
        Assert.False(garage.Buy_Button.activeSelf || garage.Select_Button.activeSelf);
        // Index 2 is the third bus, priced 2500 and saved as SelectedBus 3, which is the index
        // plus one.
        garage.btn_RightLeft_Index = 2;
        Frame();
        Assert.Equal("2500", garage.Bus_Price.text);
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedBus"));
        Assert.Equal(garage.camera_Position3.position, garage.iscamera.transform.position);
        // Index 4 is past the four buses, so price and choice keep their values.
        garage.btn_RightLeft_Index = 4;
        Frame();
        Assert.Equal("2500", garage.Bus_Price.text);
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedBus"));
    }

    [Fact]
    public void GarageLeavesForTheMainMenuOnNextOrBackOnly()
    {
        var garage = Scenes.Garage();
        Frame();
        // Any name other than Next and Back requests no scene.
        garage.busSelection("Other");
        Assert.Null(SceneManager.requestedScene);
        garage.busSelection("Next");
        Assert.True(BusSelection.is_level);
        Assert.Equal("MainMenu", SceneManager.requestedScene);
        SceneManager.requestedScene = null;
        garage.busSelection("Back");
        Assert.False(BusSelection.is_level);
        Assert.Equal("MainMenu", SceneManager.requestedScene);
    }

    [Fact]
    public void MainMenuOpensWithAdsAndTweensTheFirstBusOverASecond()
    {
        var menu = Scenes.MainMenu();
        // 0.5 s is 15 frames, mid tween, and 1.1 s in all ends it. iTween.Update ends at factor 1
        // from the local origin, so exact equality holds.
        Scenes.Run(0.5f);
        Assert.True(Advertisement.isInitialized);
        Assert.Equal(1, Ads().bannersRequested);
        Assert.Equal(1, Ads().interstitialsRequested);
        Assert.False(menu.loadingPanel.activeSelf);
        Assert.NotEqual(new Vector3(5, 5, 0), menu.Bus_Selection[0].transform.localPosition);
        Scenes.Run(0.6f);
        Assert.Equal(new Vector3(5, 5, 0), menu.Bus_Selection[0].transform.localPosition);
    }

    [Fact]
    public void MainMenuSwapsPanelsAndPlayLoadsTheGarageAfterTheAd()
    {
        var menu = Scenes.MainMenu();
        Frame();
        menu.btnClickFunction("Setting");
        Assert.False(menu.mainMenuPanel.activeSelf);
        Assert.True(menu.settingPanel.activeSelf);
        menu.btnClickFunction("Cross");
        Assert.True(menu.mainMenuPanel.activeSelf);
        Assert.False(menu.settingPanel.activeSelf);
        menu.btnClickFunction("Play");
        Assert.True(menu.loadingPanel.activeSelf);
        // The interstitial is shown between 1.4 and 1.6 seconds after Play. The scene is asked for
        // later, by 2.6 seconds.
        Scenes.Run(1.4f);
        Assert.Equal(0, Ads().interstitialsShown);
        Scenes.Run(0.2f);
        Assert.Equal(1, Ads().interstitialsShown);
        Assert.Null(SceneManager.requestedScene);
        Scenes.Run(1f);
        Assert.Equal("Geraaj", SceneManager.requestedScene);
    }

    [Fact]
    public void MainMenuOpensLinksAndClicksOnlyForOtherNamesWithSoundOn()
    {
        var menu = Scenes.MainMenu();
        Frame();
        // Select is lazy, so the clicks happen when Distinct().Count enumerates links. Each reads
        // openedURL right after its own click, so three distinct addresses mean each name opened
        // its own.
        var links = new[] { "More", "Rate", "privacy" }.Select(name => { menu.btnClickFunction(name); return Application.openedURL; });
        Assert.Equal(3, links.Distinct().Count(url => url != null));
        menu.btnClickFunction("Back_From_Level");
        Assert.Equal("Geraaj", SceneManager.requestedScene);
        // With sound at 0 after DeleteAll no click is heard. With sound on, Setting still plays
        // none while an unhandled name does.
        menu.btnClickFunction("Other");
        Assert.False(menu.button_Click_Sound.isPlaying);
        PlayerPrefs.SetInt("sound", 1);
        menu.btnClickFunction("Setting");
        Assert.False(menu.button_Click_Sound.isPlaying);
        menu.btnClickFunction("Other");
        Assert.True(menu.button_Click_Sound.isPlaying);
    }

    [Fact]
    public void MainMenuBusChoiceSavesTheIndexPlusOneAndIgnoresOthers()
    {
        var menu = Scenes.MainMenu();
        // No frame is run because ButtonIndexPlayerPrefs is called directly.
        menu.btn_RightLeft_Index = 2;
        menu.ButtonIndexPlayerPrefs();
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedBus"));
        menu.btn_RightLeft_Index = 4;
        menu.ButtonIndexPlayerPrefs();
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedBus"));
    }

    [Fact]
    public void LevelStartsWithTheChosenSkinLevelAndMusicAndResetsTheLastStop()
    {
        // Bus 3 is the texture at index 2 of Bus_texture. Last_Stop_active is set to 2 so the
        // reset to 0 shows.
        PlayerPrefs.SetInt("SelectedBus", 3);
        PlayerPrefs.SetInt("music", 1);
        PlayerPrefs.SetInt("Last_Stop_active", 2);
        var level = Level();
        Assert.Same(level.Bus_texture[2], level.Player_Bus.materials[0].mainTexture);
        Assert.True(level.levels[0].activeSelf);
        Assert.False(level.levels[1].activeSelf);
        Assert.True(level.hud.activeSelf && level.canves.activeSelf);
        Assert.True(level.gamePlay_Sound.isPlaying);
        Assert.True(Advertisement.isInitialized);
        Assert.Equal(1, Ads().interstitialsRequested);
        Assert.Equal(0, PlayerPrefs.GetInt("Last_Stop_active"));
    }

    [Fact]
    public void LevelNumberZeroLeavesEveryLevelOffAndMusicOffIsSilent()
    {
        // Level 0 matches neither level. Music 0, as DeleteAll left it, keeps the gameplay sound
        // off.
        var level = Level(0);
        Assert.False(level.levels[0].activeSelf || level.levels[1].activeSelf);
        Assert.False(level.gamePlay_Sound.isPlaying);
    }

    [Fact]
    public void ClockShowsMinutesAndSecondsAndTheTimeOutEndsTheLevelOnce()
    {
        var level = Level();
        // One frame later game_Time is 135.7, shown as 02:15, because 135 whole seconds make 2
        // minutes 15 seconds.
        level.game_Time = 135.7f - Scenes.frameTime;
        Frame();
        Assert.Equal("02:15", level.time_Text.text);
        // Lowering the limit to 136 makes the next 0.5 s cross it. The following half-second shows
        // the time-out ran once: no second ad, no panel reopened and a stopped clock.
        level.total_game_Time = 136f;
        Scenes.Run(0.5f);
        Assert.True(level.GameOver_Panel.activeSelf);
        Assert.Equal(1, Ads().interstitialsShown);
        float stoppedAt = level.game_Time;
        level.GameOver_Panel.SetActive(false);
        Scenes.Run(0.5f);
        Assert.False(level.GameOver_Panel.activeSelf);
        Assert.Equal(1, Ads().interstitialsShown);
        Assert.Equal(stoppedAt, level.game_Time);
    }

    [Fact]
    public void StopsShowUpToTheIndexAndTheDoorButtonWhileAStopIsReached()
    {
        var level = Level();
        var walker = level.busStop_2[0].GetComponent<CivilianAIBusStop>();
        Assert.Equal(new[] { true, false }, level.level_Stops.Select(stop => stop.activeSelf));
        Assert.False(walker.enabled);
        // is_reached is set by hand to show the door button without driving the bus.
        BusStop.is_reached = true;
        Frame();
        Assert.True(level.Door_button.activeSelf);
        BusStop.is_reached = false;
        // Index 1 shows stop 2, saves Last_Stop_active as 2 (the index plus one) and enables the
        // waiting passenger's walker.
        BusStop.busStopIndex = 1;
        Frame();
        Assert.False(level.Door_button.activeSelf);
        Assert.True(level.level_Stops[1].activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Last_Stop_active"));
        Assert.True(walker.enabled);
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelAndPaysOnce()
    {
        PlayerPrefs.SetInt("level_lock_unlock", 2);
        var level = Level();
        // Both flags are set by hand to complete the level without driving it. Level 1 with level
        // 2 unlocked moves the unlock to 3.
        BusStop.isReached_LastStop = GameManager.is_gamecomplete = true;
        Frame();
        Assert.True(level.GameComplete_Panel.activeSelf);
        Assert.Equal(1, Ads().interstitialsShown);
        Assert.Equal(3, PlayerPrefs.GetInt("level_lock_unlock"));
        Assert.Equal(500, PlayerPrefs.GetInt("CashForGun"));
        float stoppedAt = level.game_Time;
        // Another half-second pays no second 500 and leaves the clock stopped.
        Scenes.Run(0.5f);
        Assert.Equal(500, PlayerPrefs.GetInt("CashForGun"));
        Assert.Equal(stoppedAt, level.game_Time);
    }

    [Fact]
    public void ReplayingAnOlderLevelUnlocksNothing()
    {
        // With level 4 already unlocked, completing level 1 leaves the unlock at 4.
        PlayerPrefs.SetInt("level_lock_unlock", 4);
        Level();
        BusStop.isReached_LastStop = GameManager.is_gamecomplete = true;
        Frame();
        Assert.Equal(4, PlayerPrefs.GetInt("level_lock_unlock"));
    }

    [Fact]
    public void LevelButtonsPauseResumeLeaveAndToggleTheDoor()
    {
        var level = Level();
        level.Panels_Button_Click_Function("Pause");
        Assert.True(level.Pause_Panel.activeSelf);
        Assert.False(level.hud.activeSelf);
        float pausedAt = level.game_Time;
        double pausedTime = Time.timeAsDouble;
        Scenes.Run(0.5f);
        Assert.Equal(pausedAt, level.game_Time);
        // PlayerLoop.Frame adds deltaTime times timeScale to Time.timeAsDouble, so an unchanged
        // time shows Pause set timeScale to 0.
        Assert.Equal(pausedTime, Time.timeAsDouble);
        level.Panels_Button_Click_Function("Resume");
        Assert.False(level.Pause_Panel.activeSelf);
        Assert.True(level.hud.activeSelf);
        Scenes.Run(0.5f);
        Assert.True(level.game_Time > pausedAt);
        level.Panels_Button_Click_Function("Pause");
        // Home asks for build index 0 and restores timeScale to 1 after the pause.
        level.Panels_Button_Click_Function("Home");
        Assert.Equal("0", SceneManager.requestedScene);
        Assert.Equal(1, Time.timeScale);
        // Retry asks for Application.loadedLevel again, and setting it to 3 makes that visible as
        // "3".
        Application.loadedLevel = 3;
        level.Panels_Button_Click_Function("Retry");
        Assert.Equal("3", SceneManager.requestedScene);
        level.Panels_Button_Click_Function("Next");
        Assert.True(GameManager.is_Next);
        Assert.Equal("LevelSelection", SceneManager.requestedScene);
        // The first tap sets doorButton, plays the door sound and sets Door_index to 1. The second
        // tap sets Door_index back to 0.
        level.Panels_Button_Click_Function("Door");
        Assert.True(GameManager.doorButton);
        Assert.True(level.Door_Sound.isPlaying);
        Assert.Equal(1, GameManager.Door_index);
        level.Panels_Button_Click_Function("Door");
        Assert.Equal(0, GameManager.Door_index);
    }

    [Fact]
    public void BusStopIsReachedAfterFourSecondsAndAdvancesWhenLeftWithAPassengerSeated()
    {
        var level = Level();
        var stop = level.level_Stops[0];
        var player = Scenes.Arrive(stop);
        // The stop is not yet reached after 3.9 s of stays and is reached by 4.1 s, with the
        // slider at its maximum of 4.
        Stay(stop, player, 3.9f);
        Assert.False(BusStop.is_reached);
        Stay(stop, player, 0.2f);
        Assert.Equal(4f, stop.GetComponent<BusStop>().pointSlider.value);
        Assert.True(BusStop.is_reached);
        // Set by hand so that leaving counts as leaving with a seated passenger, which advances
        // the stop and clears both flags.
        CivilianAI.is_Sitting = GameManager.doorButton = true;
        stop.SendMessage("OnTriggerExit", player);
        Assert.Equal(1, BusStop.busStopIndex);
        Assert.False(BusStop.is_reached || GameManager.doorButton);
        // Destroy takes the component off its object at once, so GetComponent finds no minimap
        // item.
        Assert.Null(stop.GetComponent<bl_MiniMapItem>());
    }

    [Fact]
    public void LeavingAStopBeforeFourSecondsResetsTheSlider()
    {
        var level = Level();
        var stop = level.level_Stops[0];
        var player = Scenes.Arrive(stop);
        // Two seconds fills half the slider. Leaving then empties it and keeps the index at 0.
        Stay(stop, player, 2f);
        stop.SendMessage("OnTriggerExit", player);
        Assert.Equal(0f, stop.GetComponent<BusStop>().pointSlider.value);
        Assert.Equal(0, BusStop.busStopIndex);
    }

    [Fact]
    public void OnlyTheLastStopCompletesTheLevelSixteenAndAHalfSecondsAfterEntering()
    {
        var level = Level();
        // Only OnTriggerEnter is sent, with no stays. 17 s at the first stop never completes the
        // level.
        Scenes.Arrive(level.level_Stops[0]);
        Scenes.Run(17f);
        Assert.False(BusStop.isReached_LastStop);
        BusStop.busStopIndex = 1;
        // The frame lets the level show stop 2. SendMessage does nothing on an inactive object, so
        // arriving before it would be lost.
        Frame();
        Scenes.Arrive(level.level_Stops[1]);
        // The last stop completes between 16.4 and 16.6 seconds after entering.
        Scenes.Run(16.4f);
        Assert.False(BusStop.isReached_LastStop);
        Scenes.Run(0.2f);
        Assert.True(BusStop.isReached_LastStop);
        Assert.True(level.GameComplete_Panel.activeSelf);
    }

    [Fact]
    public void PassengerAtTheFirstStopBoardsOnlyAfterTheDoorIsTapped()
    {
        var level = Level();
        var stop = level.level_Stops[0];
        var civilian = GameObject.Find("Passenger_1").GetComponent<CivilianAI>();
        var door = GameObject.FindWithTag("Door").GetComponent<Animator>();
        Assert.True(door.GetBool("CloseDoor"));
        var player = Scenes.Arrive(stop);
        var waiting = civilian.transform.position;
        Stay(stop, player, 5f);
        Assert.True(BusStop.is_reached);
        // The passenger keeps still while the bus merely waits, even once the stop is reached,
        // until the door is tapped.
        Assert.Equal(waiting, civilian.transform.position);

        level.Panels_Button_Click_Function("Door");
        level.Panels_Button_Click_Function("Door");
        Stay(stop, player, 0.2f);
        Assert.True(door.GetBool("OpenDoor"));
        Assert.True(civilian.gameObject.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(civilian.busDoorPoint.transform.position, civilian.agent.destination);
        var seat = civilian.busSeatNumber.transform.position;
        // Stays go on throughout. The first run lasts until the agent's destination switches from
        // the door point to the seat, the next until the passenger sits.
        Scenes.Run(3f, () => civilian.agent.destination.Equals(seat), () => stop.SendMessage("OnTriggerStay", player));
        Assert.Equal(seat, civilian.agent.destination);
        Scenes.Run(15f, () => CivilianAI.is_Sitting, () => stop.SendMessage("OnTriggerStay", player));
        Assert.True(CivilianAI.is_Sitting);
        Assert.False(BusStop.is_reached);
        Assert.Equal(seat, civilian.transform.position);
        Assert.Same(civilian.Target.transform, civilian.transform.parent);
        Assert.True(civilian.gameObject.GetComponent<Animation>().IsPlaying("Sitting05"));
        Assert.False(civilian.enabled || civilian.agent.enabled);
        Assert.False(civilian.gameObject.GetComponent<AudioSource>().isPlaying);
        Assert.True(door.GetBool("CloseDoor"));
        // Staying on hides the door button, and no wait is left to clear the next stop's is_reached.
        Stay(stop, player, 1f);
        Assert.False(level.Door_button.activeSelf);
        BusStop.is_reached = true;
        Scenes.Run(7f);
        Assert.True(BusStop.is_reached);
    }

    [Fact]
    public void PassengerAtALaterStopWalksToTheDoorAndOnToItsStopPoints()
    {
        var level = Level();
        BusStop.busStopIndex = 1;
        // 0.1 s is 3 frames, enough for the level to show stop 2 and enable its walker before the
        // bus arrives.
        Scenes.Run(0.1f);
        var stop = level.level_Stops[1];
        var walker = level.busStop_2[0].GetComponent<CivilianAIBusStop>();
        var player = Scenes.Arrive(stop);
        // 4.2 s of stays passes the four seconds needed to reach the stop before Door is tapped.
        Stay(stop, player, 4.2f);
        level.Panels_Button_Click_Function("Door");
        Stay(stop, player, 0.2f);
        Assert.True(walker.agents.enabled);
        Assert.Same(walker.civilian_Point.transform, walker.transform.parent);
        Assert.True(walker.gameObject.GetComponent<AudioSource>().isPlaying);
        Stay(stop, player, 10f);
        Assert.True(walker.busPoint && walker.next_Point);
        // A tolerance is used because the walker's world position is rebuilt from its parent's
        // position plus its local one, which can leave float rounding.
        Assert.True(Vector3.Distance(walker.busStopPoint_2.position, walker.transform.position) < 0.01f);
    }

    [Fact]
    public void WalkingSoundPlaysWhileAPassengerWalksAndStopsWhenDisabled()
    {
        Level();
        var sound = GameObject.Find("Passenger_1").GetComponent<SoundControler>();
        // The component is switched on by hand. Either static flag is then enough to play the
        // sound.
        sound.enabled = true;
        CivilianAI.sounds = true;
        CivilianAIBusStop.sound_count = false;
        Frame();
        Assert.True(sound.walking_Sound.isPlaying);
        CivilianAI.sounds = false;
        Frame();
        Assert.False(sound.walking_Sound.isPlaying);
        CivilianAIBusStop.sound_count = true;
        Frame();
        Assert.True(sound.walking_Sound.isPlaying);
        // No frame is needed, since the enabled setter calls OnDisable at once when an active
        // behaviour is switched off.
        sound.enabled = false;
        Assert.False(sound.walking_Sound.isPlaying);
    }

    [Fact]
    public void CollisionSoundNeedsAColideObjectAndMusicOn()
    {
        Level();
        var player = GameObject.Find("Player");
        var sound = player.GetComponent<CollisionBus>().collision_Sound;
        var barrier = GameObject.FindWithTag("colide").GetComponent<Collider>();
        player.SendMessage("OnTriggerEnter", barrier);
        // The first hit is silent with music at 0. The second, with music on but the Player's own
        // collider, is silent too, so only the colide object sounds.
        Assert.False(sound.isPlaying);
        PlayerPrefs.SetInt("music", 1);
        player.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.False(sound.isPlaying);
        player.SendMessage("OnTriggerEnter", barrier);
        Assert.True(sound.isPlaying);
    }
}
