using UnityEngine;

public class FeetCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D colide)
	{
		if (colide.gameObject.tag == "Collide Floor") 
		
		{

			// Only the root object's Controls is updated, so this collider must sit under the
			// player object holding Controls.
			transform.root.GetComponent<Controls>().onGround=true;
			
			print ("Collided on floorrrrrr");
			
		}
	}
}
