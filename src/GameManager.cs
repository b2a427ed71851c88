/*
 * Runs one level of the bus game. Start picks the bus texture and the level from PlayerPrefs,
 * resets the static flags shared with BusStop and the civilian scripts, and starts the clock. Each
 * frame, Update shows the door button while BusStop.is_reached is set and enables the civilians of
 * the next stop. It also reveals the stops up to BusStop.busStopIndex and writes Last_Stop_active,
 * which BusStop reads to start the countdown to completion. Then it handles completion, the
 * running clock and the time limit. Panels_Button_Click_Function handles the UI buttons by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {
    //Declarations setup

    public GameObject[] level_Stops;
    //Stops to be rendered at specific time 
    public GameObject[] busStop_2, busStop_3, busStop_4, busStop_5, busStop_6, busStop_7;
    public static bool lastStop;
    public GameObject[] levels;
    public GameObject Pause_Panel, GameComplete_Panel, GameOver_Panel;
    /// <summary>
    /// Time limit in seconds; when game_Time reaches it, the game-over panel is shown.
    /// </summary>
    public float total_game_Time;
    public float minute;
    public float seconds;
    public float game_Time;
    public Text time_Text;
    /// <summary>
    /// Set by the Door button and cleared by BusStop when the bus leaves a stop with a seated
    /// passenger; both civilian scripts wait for it before walking to the door.
    /// </summary>
    public static bool doorButton;
    public GameObject Door_button;
    /// <summary>
    /// Alternates between 1 and 0 on each Door press; CivilianAI opens the door while it is 1 and
    /// closes the door after seating only when it is 0.
    /// </summary>
    public static int Door_index;
    public static bool is_gamecomplete;
    /// <summary>
    /// Makes the time-limit branch in Update run only once per level.
    /// </summary>
    bool IsOver;
    public static bool is_Next;
    public AudioSource gamePlay_Sound;
    public AudioSource Door_Sound;
    public MeshRenderer Player_Bus;
    public Texture[] Bus_texture;
    public GameObject hud;
    public GameObject canves;
    /// <summary>
    /// While true the clock stops; pause, level completion and game over all set it.
    /// </summary>
    public static bool is_Time;
    //Initialisation
    void Start() {
        is_Time = false;
        IsOver = false;
        GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();// Admob Video Add
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        hud.SetActive(true);
        canves.SetActive(true);
        Player_Bus = GameObject.FindWithTag("Bus").GetComponent<MeshRenderer>();

        // selecting the each single bus time to time if you want to change bus you will do that

        if (PlayerPrefs.GetInt("SelectedBus") == 1)
        {
            // SelectedBus n selects Bus_texture[n - 1] for the first material, so 3 selects
            // Bus_texture[2]; values outside 1 to 4 keep the bus's own texture.
            Player_Bus.materials[0].mainTexture = Bus_texture[0];
        }

        if (PlayerPrefs.GetInt("SelectedBus") == 2)
        {
            Player_Bus.materials[0].mainTexture = Bus_texture[1];
        }
        if (PlayerPrefs.GetInt("SelectedBus") == 3)
        {
            Player_Bus.materials[0].mainTexture = Bus_texture[2];
        }

        if (PlayerPrefs.GetInt("SelectedBus") == 4)
        {
            Player_Bus.materials[0].mainTexture = Bus_texture[3];
        }

        is_Next = false;
        is_gamecomplete = false;
        // Time.timeScale is global and survives scene loads, so this undoes a pause carried over
        // from the previous scene.
        Time.timeScale = 1;//Time begin
        Door_index = 0;
        doorButton = false;
        // PlayerPrefs persist between runs, so a 2 left from a finished level would arm BusStop's
        // last-stop trigger at the first stop.
        PlayerPrefs.SetInt("Last_Stop_active", 0);
        game_Time = 0f;

        //Play the game play loop sound forever 
        if (PlayerPrefs.GetInt("music") == 1)
        {
            gamePlay_Sound.Play();
            Debug.Log("sound");
        }
        PlayerPrefs.SetInt("last_level", 0);
        lastStop = false;

        //checking the level and selecting the level 
        for (int i = 0; i < levels.Length; i++)
        {
            // Level_Number is 1-based: 2 activates levels[1] and hides the rest; 0 or a number
            // past the array hides them all.
            if (i == PlayerPrefs.GetInt("Level_Number") - 1)
            {
                levels[i].SetActive(true);
            }
            else
            {
                levels[i].SetActive(false);
            }
        }
    }
    void Update() {

        //Enabling the Door if the Bus Reaches the bus point
        if (BusStop.is_reached == true)
        {
            Door_button.SetActive(true);
        }
        else if (BusStop.is_reached == false)
        {
            Door_button.SetActive(false);
        }
        // busStops is called every frame, so it keeps re-enabling the same group for as long as
        // the index stays the same.
        busStops();
        for (int i = 0; i < level_Stops.Length; i++)
        {
            // Stops 0 to busStopIndex are shown: with index 2 and five stops, stops 0, 1 and 2 are
            // active and 3 and 4 are hidden. Once the last stop is shown, Last_Stop_active is
            // written as 2 every frame.
            if (i <= BusStop.busStopIndex)
            {
                level_Stops[i].SetActive(true);
                if (i == level_Stops.Length - 1)
                {
                    PlayerPrefs.SetInt("Last_Stop_active", 2);
                    Debug.Log("last level open" + PlayerPrefs.GetInt("Last_Stop_active"));
                }
            }
            else
            {
                level_Stops[i].SetActive(false);
            }

        }

        // Both flags are set by BusStop 16.5 seconds after the bus enters the last stop's trigger;
        // clearing is_gamecomplete below makes this block run once.
        if (BusStop.isReached_LastStop == true && is_gamecomplete == true)// if you reached the last stop Game Complete UI Enabling and Re times checking Game Complete  
        {
            GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial(); // VideoAdd Displaying
            GameComplete_Panel.SetActive(true);
            // Unlocks only when this is the newest level: with unlock value 3 and level 2 it
            // becomes 4; replaying level 1 leaves it unchanged.
            if (PlayerPrefs.GetInt("level_lock_unlock") - PlayerPrefs.GetInt("Level_Number") == 1)
            {
                //unlocking the levels as soon as you complete the before level
                PlayerPrefs.SetInt("level_lock_unlock", PlayerPrefs.GetInt("level_lock_unlock") + 1);
            }
            PlayerPrefs.SetInt("CashForGun", PlayerPrefs.GetInt("CashForGun") + 500);// After completing the level you get 500 cash for buying guns

            is_gamecomplete = false; is_Time = true;//Stop time and Game Complete
        }
        if (is_Time == false) {
            Debug.Log("is time " + is_Time);
            //Game time till the game ends
            game_Time = game_Time + Time.deltaTime;
            // Example: game_Time 125.7 gives minute 2 and seconds 5, shown as "02:05".
            minute = Mathf.Floor(game_Time / 60);
            seconds = Mathf.Floor((game_Time) - (minute * 60));
            time_Text.text = string.Format("{00:00}:{01:00}", minute, seconds);
        }
        // Shows a Unity Ads video if one is ready, otherwise the AdMob interstitial; is_Time
        // freezes the clock so game_Time stays at or past the limit.
        if (game_Time >= total_game_Time && IsOver == false) {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else
            {
                GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial(); // VideoAdd Displaying
            }
            GameOver_Panel.SetActive(true);
            is_Time = true; IsOver = true;
        }
    }

    //Checking the bus stops and declaring the count on every stop
    public void busStops()
    {
        // Index 1 to 6 enables the CivilianAIBusStop scripts of busStop_2 to busStop_7; index 0 or
        // above 6 enables none, and groups enabled earlier stay enabled.
        if (BusStop.busStopIndex == 1)
        {
            for (int i = 0; i < busStop_2.Length; i++)
            {
                busStop_2[i].GetComponent<CivilianAIBusStop>().enabled = true;
            }
        }
        else if (BusStop.busStopIndex == 2)
        {
            for (int i = 0; i < busStop_3.Length; i++)
            {
                busStop_3[i].GetComponent<CivilianAIBusStop>().enabled = true;
            }
        }
        else if (BusStop.busStopIndex == 3)
        {
            for (int i = 0; i < busStop_4.Length; i++)
            {
                busStop_4[i].GetComponent<CivilianAIBusStop>().enabled = true;
            }
        }
        else if (BusStop.busStopIndex == 4)
        {
            Debug.Log("busStops 444444444444" + BusStop.busStopIndex);
            for (int i = 0; i < busStop_5.Length; i++)
            {
                busStop_5[i].GetComponent<CivilianAIBusStop>().enabled = true;
            }

        }
        else if (BusStop.busStopIndex == 5)
        {
            Debug.Log("busStops 555555555555555555555555555" + BusStop.busStopIndex);
            for (int i = 0; i < busStop_6.Length; i++)
            {
                busStop_6[i].GetComponent<CivilianAIBusStop>().enabled = true;
            }
        }
        else if (BusStop.busStopIndex == 6)
        {
            for (int i = 0; i < busStop_7.Length; i++)
            {
                busStop_7[i].GetComponent<CivilianAIBusStop>().enabled = true;
            }
        }
    }

    /// <summary>
    /// name comes from the button's inspector setting; "Door" is checked in its own if, separate
    /// from the else-if chain.
    /// </summary>
    public void Panels_Button_Click_Function(string name)//Panels and Buttons
    {
        //Pause Button
        if (name == "Pause")
        {
            // Pausing sets is_Time, which stops the level clock, and Time.timeScale 0 stops physics
            // and coroutines until Resume.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }

            is_Time = true;
            Time.timeScale = 0;
            Pause_Panel.SetActive(true);
            hud.SetActive(false);
            Debug.Log("timeeeeeeeeeeeeee" + is_Time);
        }
        //HomeButton
        else if (name == "Home")
        {
            is_Next = false;

            // LoadScene finishes on the next frame, so setting the time scale afterward still
            // applies to the new scene.
            SceneManager.LoadScene(0);
            Time.timeScale = 1;

        }
        //Resume Function
        else if (name == "Resume")
        {

            hud.SetActive(true);
            canves.SetActive(true);
            Pause_Panel.SetActive(false);
            is_Time = false;
            Time.timeScale = 1;
        }
        //Retry Function
        else if (name == "Retry")
        {
            Application.LoadLevel(Application.loadedLevel);
            Time.timeScale = 1;
        }
        //Next Function
        else if (name == "Next")
        {
            // Static, so the value is still there after the LevelSelection scene loads.
            is_Next = true;
            SceneManager.LoadScene("LevelSelection");
            Time.timeScale = 1;

        }
        //Door Open and Door Close Function
        if (name == "Door")
        {
            doorButton = true;
            Door_Sound.Play();
            // First press gives 1 (door opens), the next wraps to 0, so presses alternate between
            // the two states.
            Door_index++;
            if (Door_index >= 2)
            {
                Door_index = 0;
            }
            Debug.Log("dooooooooooooooooooooooooooooorrrrrrrrrrrrrrrrrrrrrr" + Door_index);
        }
    }
}
