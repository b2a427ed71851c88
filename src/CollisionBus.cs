using UnityEngine;

public class CollisionBus : MonoBehaviour
{
    //Audio played when bus collided 
    public AudioSource collision_Sound;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// Plays the hit sound only for objects tagged "colide" and only when the music setting is 1.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("collisssssssssssssssiiiiiiiiioooooooonnnnnnnnn sound");
        //Collisition Sound playes if the gameobject collides
        if (other.gameObject.tag == "colide" && PlayerPrefs.GetInt("music") == 1)
        {
            Debug.Log("collisssssssssssssssiiiiiiiiioooooooonnnnnnnnn sound");
            collision_Sound.Play();
        }
    }
}
