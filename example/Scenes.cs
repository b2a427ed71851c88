// Builds, in code, the objects each scene of the game holds, with the values Unity would load from
// its scene files (which are not written); missing art is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const float frameTime = 1f / 30f;

    // Runs frames for the given seconds of game time, or until the condition holds; physics is
    // called before each frame, where Unity sends its trigger messages.
    public static void Run(float seconds, Func<bool> until = null, Action physics = null)
    {
        // Frames are rounded from seconds. For example, 0.5 s gives 15 frames, frameTime gives
        // exactly 1, and anything under half a frame gives none.
        int frames = (int)Math.Round(seconds / frameTime);
        // until is tested before each frame, the first included, so a condition that already holds
        // runs no frame at all.
        for (int i = 0; i < frames && !(until != null && until()); i++)
        {
            // physics runs before the frame, so a trigger message sent there reaches the
            // behaviours ahead of that frame's Update.
            physics?.Invoke();
            PlayerLoop.Frame(frameTime);
        }
    }

    // Drives the bus alongside the stop and sends the message of its entering; gives the bus's collider.
    public static Collider Arrive(GameObject stop)
    {
        var player = GameObject.Find("Player").GetComponent<Collider>();
        // The bus is moved, and the Player follows as its child at the bus origin. For stop 1 at
        // (0, 0, 50), the bus lands at (-3, 0, 50), its door at (-1.5, 0, 50), and the waiting
        // passenger stands 7 units away at (4, 0, 50).
        GameObject.FindWithTag("Bus").transform.position = stop.transform.position + new Vector3(-3, 0, 0);
        // Only the entering message is sent here. Callers that keep the bus inside send
        // OnTriggerStay themselves each frame.
        stop.SendMessage("OnTriggerEnter", player);
        return player;
    }

    public static BusSelection Garage()
    {
        // Clear removes only objects and coroutines. PlayerPrefs and the static fields of the
        // game's classes live on into the next scene.
        PlayerLoop.Clear();
        var garage = Add<BusSelection>("BusSelection");
        garage.Total_Cash = Add<Text>("Total_Cash");
        garage.Bus_Price = Add<Text>("Bus_Price");
        garage.Buy_Button = new GameObject("Buy_Button");
        garage.Select_Button = new GameObject("Select_Button");
        // Buy and Select start shown and Selected hidden. After the first frame the tests find the
        // reverse for the first bus, which is owned.
        garage.Selected_Button = Inactive("Selected_Button");
        garage.iscamera = Add<Camera>("Main Camera");
        // There is one camera point per bus, 10 apart on x, for the four values of
        // btn_RightLeft_Index.
        garage.camera_Position1 = Point("camera_Position1", null, 0, 2, -6);
        garage.camera_Position2 = Point("camera_Position2", null, 10, 2, -6);
        garage.camera_Position3 = Point("camera_Position3", null, 20, 2, -6);
        garage.camera_Position4 = Point("camera_Position4", null, 30, 2, -6);
        return garage;
    }

    public static UIMenuManager MainMenu()
    {
        PlayerLoop.Clear();
        Add<GoogleMobileAdsDemoScript>("AdMob");
        var menu = Add<UIMenuManager>("UIMenuManager");
        menu.mainMenuPanel = new GameObject("MainMenuPanel");
        // The setting panel starts hidden and the loading panel shown. The tests see the menu hide
        // the loading panel once it starts.
        menu.settingPanel = Inactive("SettingPanel");
        menu.loadingPanel = new GameObject("LoadingPanel");
        menu.button_Click_Sound = Add<AudioSource>("Button_Click_Sound");
        var showcase = Point("Bus_Showcase", null, 0, 0, 10);
        menu.Bus_Selection = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // All four buses start at the showcase's own position. The first is tweened to local
            // (5, 5, 0) within about a second.
            menu.Bus_Selection[i] = Point("Bus_Selection_" + (i + 1), showcase, 0, 0, 0).gameObject;
        }
        return menu;
    }

    // Level 1 of two, with two stops; the bus stands at the origin.
    public static GameManager Level()
    {
        PlayerLoop.Clear();
        Add<GoogleMobileAdsDemoScript>("AdMob");
        // Arrive finds the bus by its Bus tag, and its MeshRenderer's first material receives the
        // chosen bus's texture.
        var bus = new GameObject("Bus") { tag = "Bus" };
        bus.AddComponent<MeshRenderer>();
        var player = Point("Player", bus.transform, 0, 0, 0).gameObject;
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<CollisionBus>().collision_Sound = Add<AudioSource>("collision_Sound");
        var door = Point("Door", bus.transform, 1.5f, 0, 0).gameObject;
        door.tag = "Door";
        door.AddComponent<Animator>();
        var busDoorPoint = Point("busDoorPoint", bus.transform, 1.5f, 0, 0).gameObject;
        // A free object tagged colide at the origin. It is used only as the collider that makes
        // CollisionBus play its hit sound.
        new GameObject("Barrier") { tag = "colide" }.AddComponent<Collider>();

        var level = Add<GameManager>("GameManager");
        level.hud = new GameObject("Hud");
        level.canves = new GameObject("Canvas");
        level.time_Text = Add<Text>("time_Text");
        level.Door_button = Inactive("Door_button");
        level.Pause_Panel = Inactive("Pause_Panel");
        level.GameComplete_Panel = Inactive("GameComplete_Panel");
        level.GameOver_Panel = Inactive("GameOver_Panel");
        level.gamePlay_Sound = Add<AudioSource>("gamePlay_Sound");
        level.Door_Sound = Add<AudioSource>("Door_Sound");
        level.total_game_Time = 300;
        level.Bus_texture = new Texture[4];
        for (int i = 0; i < 4; i++)
        {
            level.Bus_texture[i] = new Texture { name = "Bus_texture_" + (i + 1) };
        }
        level.levels = new[] { new GameObject("Level_1"), new GameObject("Level_2") };
        level.level_Stops = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The stops stand at z 50 and 100 under Level_1, so they show or hide with it.
            var stop = Point("BusStop_" + (i + 1), level.levels[0].transform, 0, 0, 50 * (i + 1)).gameObject;
            var slider = Add<Slider>("pointSlider_" + (i + 1));
            // With a maximum of 4, the slider holds 4 when the stop counts as reached, after four
            // seconds of stays.
            slider.maxValue = 4;
            stop.AddComponent<BusStop>().pointSlider = slider;
            stop.AddComponent<bl_MiniMapItem>();
            level.level_Stops[i] = stop;
        }

        var first = Passenger("Passenger_1", level.levels[0].transform, 50);
        var civilian = first.AddComponent<CivilianAI>();
        civilian.animationName = "Idle";
        civilian.agent = first.GetComponent<NavMeshAgent>();
        civilian.soundcontroler = first.GetComponent<SoundControler>();
        civilian.pessanger = first;
        civilian.Target = bus;
        civilian.busDoorPoint = busDoorPoint;
        civilian.busSeatNumber = Point("busSeatNumber", bus.transform, -1, 0, 2).gameObject;

        // The second passenger waits at stop 2 with agent and walker off. The level enables the
        // walker once stop 2 is shown.
        var second = Passenger("Passenger_2", level.levels[0].transform, 100);
        second.GetComponent<NavMeshAgent>().enabled = false;
        var walker = second.AddComponent<CivilianAIBusStop>();
        walker.enabled = false;
        walker.agents = second.GetComponent<NavMeshAgent>();
        walker.civilian_Point = Point("civilian_Point", bus.transform, 0, 0, 0).gameObject;
        walker.busDoorPoint = busDoorPoint;
        walker.busStopPoint = Point("busStopPoint", bus.transform, -1, 0, 3);
        walker.busStopPoint_2 = Point("busStopPoint_2", bus.transform, -1, 0, 6);
        level.busStop_2 = new[] { second };
        // The remaining stop groups share one empty array rather than being null.
        level.busStop_3 = level.busStop_4 = level.busStop_5 = level.busStop_6 = level.busStop_7 = new GameObject[0];
        return level;
    }

    // A passenger waiting beside the stop at z, with its agent, animation and walking sound.
    static GameObject Passenger(string name, Transform level, float z)
    {
        // x = 4 puts the passenger beside its stop, 7 units from the bus that Arrive places at x =
        // -3.
        var passenger = Point(name, level, 4, 0, z).gameObject;
        passenger.AddComponent<NavMeshAgent>();
        passenger.AddComponent<Animation>();
        var sound = passenger.AddComponent<SoundControler>();
        sound.walking_Sound = passenger.AddComponent<AudioSource>();
        // The component is disabled so the walking sound stays silent until a passenger script
        // enables it.
        sound.enabled = false;
        return passenger;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static Transform Point(string name, Transform parent, float x, float y, float z)
    {
        var point = new GameObject(name).transform;
        // parent is set before localPosition because the parent setter keeps the world position.
        // In this order x, y, z become an exact offset from the parent. The other way round, the
        // setter would shift the point by minus the parent's position.
        point.parent = parent;
        point.localPosition = new Vector3(x, y, z);
        return point;
    }
}
