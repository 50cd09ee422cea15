/*
 * Jumps with an upward impulse when the up key is released while grounded, and passes the ground
 * state to the animator.
 */
using UnityEngine;

public class Control2 : MonoBehaviour {

	private Animator anim;
	public bool grounded;
	public Transform groundCheck;
    public float groundRadius = 0.2f;
    public LayerMask whatIsGround;
   
   
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
	if ((grounded == true) && Input.GetKeyUp ("up")) {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 300f), ForceMode2D.Impulse);

		}
}
	void FixedUpdate()
	{
		// This is set in the physics step, so Update reads the result of the last step.
		grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);
		
		anim.SetBool ("Ground", grounded);
		
	}
}
