using UnityEngine;

public class CheckLevelForSwitchOn : MonoBehaviour {

	public GameObject snow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


		// Snow shows only when the saved climate is exactly "1"; any other or missing value hides
		// it.
		if(PlayerPrefs.GetString ("climate").Equals("1"))

		{
			snow.SetActive(true);
		}

		else
		{

			snow.SetActive(false);

		}
	
	}
}
