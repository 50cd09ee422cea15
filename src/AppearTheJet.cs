using UnityEngine;

public class AppearTheJet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
 	if(Controls.jet == true)
        {
            // Shows the child "jetpack2" every frame exactly while the static jet flag set by
            // Controls is on.
            transform.Find("jetpack2").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("jetpack2").gameObject.SetActive(false);
        }
	
	}
}
