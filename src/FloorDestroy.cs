using UnityEngine;

public class FloorDestroy : MonoBehaviour {

    string toBeDestroy = "Tile";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter2D(Collision2D collide)
	{

        // Every object that hits this collider is destroyed, whether or not it is tagged "Tile".
        if (collide.gameObject.tag == toBeDestroy)
        {

            Destroy(collide.gameObject);
        }
        else
        {
            Destroy(collide.gameObject);
        }
	}
		
}
