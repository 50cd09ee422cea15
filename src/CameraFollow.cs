/*
 * Keeps the camera level with one of two characters on the x axis only. Each frame it picks the
 * target from the stored "character" string and leaves height and depth unchanged.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
    public Transform player;
    public  Transform player1;
    public static bool jump;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // If the stored string contains neither name, the camera does not move.
        if (PlayerPrefs.GetString("character").Contains("bunny"))
        {
            transform.position = new Vector3(player.position.x, transform.position.y, transform.position.z);
        }

        else if (PlayerPrefs.GetString("character").Contains("benny"))
        {
            transform.position = new Vector3(player1.position.x, transform.position.y, transform.position.z);
        }

    }
}
