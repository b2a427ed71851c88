/*
 * Drives a bus-selection screen. Start marks the first bus as owned, loads the stored cash and
 * puts the camera at the first slot. Update then applies the current btn_RightLeft_Index every
 * frame: it moves the camera, shows the price and saves SelectedBus to PlayerPrefs. busSelection
 * returns to the MainMenu scene and records in a static flag whether the player went forward or
 * back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BusSelection : MonoBehaviour
{
    /// <summary>
    /// Static, so its value survives the scene load in busSelection; it is true after Next and
    /// false after Back or Start.
    /// </summary>
    public static bool is_level;
    /// <summary>
    /// Only 0 to 3 are handled; any other value leaves the camera, price and SelectedBus unchanged.
    /// </summary>
    public int btn_RightLeft_Index;
    public Transform camera_Position1;
    public Transform camera_Position2;
    public Transform camera_Position3;
    public Transform camera_Position4;
    public Transform camera_Position5;

    public GameObject Buy_Button;
    public GameObject Select_Button;
    public GameObject Selected_Button;
    public Text Bus_Price;
    bool is_Buy;
    bool is_Select;
    int busPrice;

    public Text Total_Cash;
    public int cash;

    public GameObject[] Bus_lockImage;
    public Camera iscamera;
    // Start is called before the first frame update
    void Start()
    {
        // Written on every start, so bus 0 always counts as bought.
        PlayerPrefs.SetInt("BuyBus_0", 1);
        is_Buy = false;
        is_Select = false;
       
        TotalCash();
        iscamera.transform.position = camera_Position1.position;
        is_level = false;
        if (PlayerPrefs.GetInt("BuyBus_" + btn_RightLeft_Index) == 1)
        {
           
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Called every frame, so a change to btn_RightLeft_Index shows up on the next frame.
        ButtonIndexPlayerPrefs();
        Debug.Log("nnnnnnnnnnnoooooooooooooooooooooooottttttttttttttt" + is_Buy);
      

    }
 
  
  

    public void busSelection(string name)
    {
      

        // Both choices load MainMenu and differ only in is_level; any other name does nothing.
        if (name == "Next")
        {
            is_level = true;
            SceneManager.LoadScene("MainMenu");
        }
        else if (name == "Back")
        {            
            is_level = false;
            SceneManager.LoadScene("MainMenu");
        }

    }

    public void ButtonIndexPlayerPrefs()
    {
        // SelectedBus is stored one higher than the index: index 2 saves 3 with price 2500. Only
        // this branch changes the button states, showing Selected_Button.
        if (btn_RightLeft_Index == 0)
        {
            PlayerPrefs.SetInt("SelectedBus", 1);
            busPrice = 200;
            Bus_Price.text = busPrice.ToString();
            iscamera.transform.position = camera_Position1.position;
            Debug.Log("cash" + cash);
            Debug.Log("bus price" + busPrice);
            Buy_Button.SetActive(false);
            Select_Button.SetActive(false);
            Selected_Button.SetActive(true);
            

        }
        else if (btn_RightLeft_Index == 1)
        {
            PlayerPrefs.SetInt("SelectedBus", 2);
            busPrice = 700;
            iscamera.transform.position = camera_Position2.position;
            Bus_Price.text = busPrice.ToString();
            Debug.Log("cash" + cash);
            Debug.Log("bus price" + busPrice);
        }
        else if (btn_RightLeft_Index == 2)
        {
            PlayerPrefs.SetInt("SelectedBus", 3);
            busPrice = 2500;
            iscamera.transform.position = camera_Position3.position;

            Bus_Price.text = busPrice.ToString();
            Debug.Log("cash" + cash);
            Debug.Log("bus price" + busPrice);
        }
        else if (btn_RightLeft_Index == 3)
        {
            PlayerPrefs.SetInt("SelectedBus", 4);
            busPrice = 3500;
            iscamera.transform.position = camera_Position4.position;

            Bus_Price.text = busPrice.ToString();
            Debug.Log("cash" + cash);
            Debug.Log("bus price" + busPrice);
        }
    }

   
 
  

    public void TotalCash()
    {
        // GetInt returns 0 for a missing key, so the first run seeds 300 cash and sets My_First;
        // later runs read the saved amount.
        if (PlayerPrefs.GetInt("My_First") == 0)
        {
            PlayerPrefs.SetInt("Bus Selection Cash", 300);
            PlayerPrefs.SetInt("My_First", 1);
        }
        cash = PlayerPrefs.GetInt("Bus Selection Cash");
        Total_Cash.text = cash.ToString();
        Debug.Log("total cash" + cash);
    }
}
