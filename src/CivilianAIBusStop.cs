using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a passenger at a later stop to the bus door and then on to two stop points; GameManager
/// enables it when busStopIndex reaches its stop.
/// </summary>
public class CivilianAIBusStop : MonoBehaviour
{
    public Transform busStopPoint;
    public Transform busStopPoint_2;
    public NavMeshAgent agents;
    Animation anims;
    public GameObject civilian_Point;
    public bool next_Point;
    public GameObject busDoorPoint;
    public bool busPoint;
    private Animator dor_Animation;
    public SoundControler soundcount;
    public static bool sound_count;

    // Use this for initialization
    void Start()
    {
        sound_count = false;
        soundcount = gameObject.GetComponent<SoundControler>();
        next_Point = false;
        busPoint = false;
        anims = gameObject.GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        // calculate the distance between the civilian and the BUS DOOR
        float distance_Door = Vector3.Distance(this.agents.transform.position, busDoorPoint.transform.position);
        // calculate the distance between the civilian and the busStop Number_2
        float distance_Point = Vector3.Distance(this.agents.transform.position, busStopPoint.position);
        // busPoint set once the door is reached keeps this first branch from running again and
        // pulling the passenger back to the door.
        if (BusStop.is_reached && distance_Door >= 1.1 && busPoint == false && GameManager.doorButton == true)
        {
            if (GameObject.FindGameObjectWithTag("Door").GetComponent<Animator>())
            {
                //Close and open door animations
                dor_Animation = GameObject.FindGameObjectWithTag("Door").GetComponent<Animator>();
                dor_Animation.SetBool("OpenDoor", true);
                dor_Animation.SetBool("CloseDoor", false);
            }
            //AI moved back and Forth
            gameObject.GetComponent<NavMeshAgent>().enabled = true;
            transform.LookAt(busDoorPoint.transform.position);
            // Parenting under civilian_Point keeps the passenger's transform tied to that point
            // while walking.
            transform.parent = civilian_Point.transform;
            agents.SetDestination(busDoorPoint.transform.position);
            anims.Play("Walk");
            StartCoroutine(wait());
            sound_count = true;
            soundcount.enabled = true;
        }
        //when the ai reaches the bus door stop point 
        else if (BusStop.is_reached && distance_Point >= 2.3f && next_Point == false && distance_Door <= 1)
        {
            busPoint = true;
            transform.LookAt(busStopPoint);
            transform.parent = civilian_Point.transform;
            agents.SetDestination(busStopPoint.position);
            anims.Play("Walk");
        }
        // when the ai reaches the actualy bus door  stop point 
        else if (distance_Point <= 2.2f)
        {
            next_Point = true;
            transform.LookAt(busStopPoint_2);
            agents.SetDestination(busStopPoint_2.position);
            anims.Play("Walk");
        }

    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.5f);
    }
}
