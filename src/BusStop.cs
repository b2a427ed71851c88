using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Tracks the bus's progress through a level's stops through static flags, so every stop trigger
/// shares one index and one reached state.
/// </summary>
public class BusStop : MonoBehaviour {
    //Public variablies
    public Slider pointSlider;
    public static bool is_reached;
    public static int busStopIndex;
    public static bool isReached_LastStop;

    void Start() {
        //Variable initizations
        busStopIndex = 0;
        isReached_LastStop = false;
        is_reached = false;
    }

    void Update() {

    }

    //Player monitoring of collider on bus 
    void OnTriggerStay(Collider other) {
        float previous_Value = pointSlider.value;
        // The slider fills by real seconds while the bus stays inside the trigger, so about four
        // seconds of standing still marks the stop as reached.
        if (other.gameObject.tag == "Player" && !is_reached && pointSlider.value < 4f) {
            pointSlider.value += Time.deltaTime;
        }
        // Exact equality works because the slider clamps to its maximum, assumed to be 4, so the
        // last increment lands on 4 rather than past it. Only the increment that fills it sets
        // is_reached, so a seated passenger's clearing of it lasts while the bus stays.
        if (pointSlider.value == 4f && previous_Value < 4f) {
            is_reached = true;
        }
    }
    void OnTriggerExit(Collider other) {
        // Leaving before the slider is full resets progress, so the driver must stop again for the
        // whole four seconds.
        if (other.gameObject.tag == "Player" && pointSlider.value < 4f) {
            pointSlider.value = 0f;
        } else if (other.gameObject.tag == "Player" && CivilianAI.is_Sitting) {
            pointSlider.value = 0f;
            is_reached = false;
            busStopIndex++;
            GameManager.doorButton = false;
            gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
        }
    }
    void OnTriggerEnter(Collider col) {
        // A value of 2 is written by GameManager once the final stop is active, so only that stop
        // starts the completion timer.
        if (PlayerPrefs.GetInt("Last_Stop_active") == 2 && col.gameObject.tag == "Player") {
            StartCoroutine(wait());
        }
    }
    IEnumerator wait() {
        // The 16.5 second delay leaves time for boarding at the last stop before the level counts
        // as complete.
        yield return new WaitForSeconds(16.5f);
        isReached_LastStop = true; GameManager.is_gamecomplete = true;
        Debug.Log("is reached on last stop_" + isReached_LastStop);
    }
}
