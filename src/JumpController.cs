using UnityEngine;

public class JumpController : MonoBehaviour {

	// Cleared by Controls when the player lands on a floor.
	public static bool jump;
}
