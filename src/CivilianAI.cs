/*
 * Walks a waiting passenger onto the bus and seats it once BusStop reports that the bus has
 * reached a stop. Each frame, Update checks BusStop.is_reached and the distance to busDoorPoint.
 * Far from the door, and once the door button has been pressed, it opens the door and walks the
 * passenger to the door point; close to it, it walks the passenger toward the seat. Both branches
 * call waitFunction, which runs the wait coroutine one at a time; that coroutine seats the
 * passenger, closes the door and sets is_Sitting, the flag BusStop reads to let the bus leave.
 */
using UnityEngine;
using System.Collections;

public class CivilianAI : MonoBehaviour {

    public string animationName;
    Animation anim;

    public GameObject Target;
    public NavMeshAgent agent;
    public GameObject busSeatNumber;
    public GameObject pessanger;
    /// <summary>
    /// Static, so every CivilianAI shares one value; each instance's Start resets it to false.
    /// </summary>
    public static bool is_Sitting;
    public GameObject civilian_Points;
    private Animator dor_Animation;
    public GameObject busDoorPoint;
    private float distance_Point;
    private float distance_SeatNumber;
    public static bool sounds;
    public SoundControler soundcontroler;
    private bool is_waiting;

    void Start()
    {
        sounds = false;
        if (GameObject.FindGameObjectWithTag("Door").GetComponent<Animator>())
        {
            //Close and open door animations
            dor_Animation = GameObject.FindGameObjectWithTag("Door").GetComponent<Animator>();
            dor_Animation.SetBool("OpenDoor", false);
            dor_Animation.SetBool("CloseDoor", true);
        }
        is_Sitting = false;
        anim = gameObject.GetComponent<Animation>();
        anim.Play(animationName);
    }

    // Update is called once per frame
    void Update()
    {
        // calculate the distance between the civilian and the BUS door Point
        distance_Point = Vector3.Distance(this.agent.transform.position, busDoorPoint.transform.position);
        // Only distances of 1.5 or more and 1.4 or less are handled, so a passenger at 1.45 units
        // from the door point keeps its last destination and animation.
        if (BusStop.is_reached == true && distance_Point >= 1.5f && GameManager.doorButton == true)
        {
            sounds = true;
            soundcontroler.enabled = true;
            if (GameManager.Door_index == 1)
            {
                //Close and open door animations
                dor_Animation.SetBool("CloseDoor", false);
                dor_Animation.SetBool("OpenDoor", true);
            }
            dor_Animation.SetBool("CloseDoor", false);
            dor_Animation.SetBool("OpenDoor", true);
            transform.LookAt(busDoorPoint.transform.position);
            agent.SetDestination(busDoorPoint.transform.position);
            anim.Play("Walk");
            // This runs every frame while the condition holds; waitFunction starts a wait only when
            // none is running.
            waitFunction();
        }
        //When the civilian reaches the door point 
        else if (BusStop.is_reached == true && distance_Point <= 1.4f)
        {
            sounds = true;
            soundcontroler.enabled = false;
            transform.LookAt(busSeatNumber.transform.position);
            agent.SetDestination(busSeatNumber.transform.position);
            anim.Play("Walk");
            waitFunction();
        }

    }

    /// <summary>
    /// If the stop stays reached, the passenger is placed on the seat 6 seconds after this starts
    /// (2 + 4), and is_Sitting is set at 10.8 seconds (6 + 1.2 + 2.5 + 1.1).
    /// </summary>
    IEnumerator wait()
    {
        // calculate the distance between the civilian and the busSeat Number 
        distance_SeatNumber = Vector3.Distance(this.agent.transform.position, busSeatNumber.transform.position);

        yield return new WaitForSeconds(2);
        // If is_reached was cleared during the first 2 seconds, nothing moves, and is_waiting is
        // reset so the next Update can start a new wait.
        if (BusStop.is_reached == true)
        {
            yield return new WaitForSeconds(4);
            //Civilian moves to his seat
            pessanger.transform.position = busSeatNumber.transform.position;
            transform.parent = Target.transform;
            anim.Play("Sitting05");
            sounds = false;
            soundcontroler.enabled = false;
            // Disabling this behaviour stops Update from starting more waits, but Unity keeps
            // running a coroutine whose behaviour is disabled, so the steps below still run.
            gameObject.GetComponent<CivilianAI>().enabled = false;
            gameObject.GetComponent<NavMeshAgent>().enabled = false;
            yield return new WaitForSeconds(1.2f);
            yield return new WaitForSeconds(2.5f);
            //Close and open door animations
            if (GameManager.Door_index == 0)
            {
                dor_Animation.SetBool("OpenDoor", false);
                dor_Animation.SetBool("CloseDoor", true);
            }
            yield return new WaitForSeconds(1.1f);
            is_Sitting = true;
            // Clearing is_reached hides the door button and stops other passengers' Update
            // branches; with is_Sitting now true, BusStop's exit trigger can move on to the next
            // stop.
            BusStop.is_reached = false;
        }
        is_waiting = false;
    }
    public void waitFunction()
    {
        if (!is_waiting)
        {
            is_waiting = true;
            StartCoroutine(wait());
        }
    }
}
