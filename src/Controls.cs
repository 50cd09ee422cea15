/*
 * Runs the player character. Each frame it drains health, moves the character unless held or
 * flying, applies the jump requested through GUIManager and runs the jetpack gauge. Pickups raise
 * or lower health, score and the carrot count, and floor collisions either clear
 * JumpController.jump or end the game. The static health, jet, score and collectcarrot are shared
 * with other scripts; AppearTheJet reads jet.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Controls : MonoBehaviour {


	public static  float health = 100f;


	public static bool jet;
	public GameObject SliderParent;
	public   Slider JetSlider;
	private  float speed= 25f;
	private Rigidbody2D rigid;
	public Transform grounder;
	public LayerMask ground;
	public  float  radius;
	private float waitTime = 3.8f;

	private float jump = 500;
	private float doubleJump1 = 1000;
	private float doubleForwardJump = 200f;
	private float forwardJump = 100f;
    private float jumpLimit = 5f;
	private  float fallingHeight = -10f;
    public string highScore;
	public static int score ;
	int intHighScore;
	public GameObject run;
	public GameObject idle;
	public static int collectcarrot;
	private float startX;
	public Image fill;
    private float fullJetGauge = 10f;
	private float nextBeep = 11;

	private Controls() {
	}

	// Use this for initialization
	void Awake () {
		// Awake runs before Start, so the gauge is full before the first frame.
		JetSlider.value = fullJetGauge;
		 Debug.Log("My Name:"+gameObject.name);
	}

	// Update is called once per frame
	void Update () {
		if (health == 0) 
		{
			hightScorer();
		}
		KeyControl ();

		PlayerFall ();
	}
	void Start()
	{
         rigid = GetComponent<Rigidbody2D>();
        // A missing high score counts as 0, as in GUIManager.getHighScore.
        highScore = PlayerPrefs.GetString("highScore", "0");
        // int.Parse throws if the stored string is not a whole number.
        intHighScore = int.Parse(highScore);
		startX=transform.position.x;

	}


	void hightScorer()
	{
		
		
		// Only a strictly higher score is saved. For example, with 12 stored, a score of 13 writes
		// "13" and raises intHighScore so that later frames skip the write.
		if (intHighScore < score )
		{
			
			PlayerPrefs.SetString("highScore", score.ToString());
			
			print ("HighScore: " + score);
			
			intHighScore = score ;
			
		}
	}
	
	// method to check connection for offline mode
	
	public bool CheckInternet (){
		
		if(Network.player.ipAddress.ToString() !="0.0.0.0"){
			
			return true;
			
		}
		return false;
		
	}
	
	IEnumerator wait()
	{
		yield return new WaitForSeconds (waitTime);
	}

	     private bool doubleJump;

	private void KeyControl()
	{
		
        // The drain is per frame, not per second. At 60 frames a second, 100 health lasts about
        // 3334 frames, roughly 56 seconds.
        health = health - 0.03f;



		// FeetCollider sets onGround back to true on floor contact. Clearing it here stops
		// repeated impulses while the request stays set.
		if (GUIManager.jumpbunny && onGround) {
				Debug.Log ("single jump");
			// The impulse is (100, 1200): forwardJump sideways and jump plus 700 upward.
			rigid.AddForce (new Vector2 (forwardJump, jump+700), ForceMode2D.Impulse);
			idle.SetActive (true);
			run.SetActive (false);
			onGround = false;
			doubleJump = true;

			}
		if (jet == false) {
			SliderParent.SetActive(false);
			if (!GUIManager.holdbunny)
			
				
				
			{
				transform.position += transform.right * speed * Time.deltaTime;
				run.SetActive (true);
				idle.SetActive (false);
				
			} else if (GUIManager.holdbunny)
				
			{
				
				run.SetActive (false);
				idle.SetActive (true);
				
				
				
			}
            // Flight sets gravity to 0, so this restores falling once jet ends.
            gameObject.GetComponent<Rigidbody2D> ().gravityScale = 15f;
            
        }
        else {
			// Flight moves at 2.5 times the run speed, 62.5 units a second. Height eases toward 20
			// by the frame's deltaTime share of the remaining gap.
			transform.position += transform.right * speed * Time.deltaTime*2.5f;
			transform.position =  new Vector3(transform.position.x,Mathf.Lerp(transform.position.y,20f,Time.deltaTime),transform.position.z );

			gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0f;
			SliderParent.SetActive(true);
			JetSlider.value = JetSlider.value-Time.deltaTime;

			// Gauge colours: above 7 is green, above 4 up to 7 is yellow, and 4 or below is red.
			if(JetSlider.value > 7)
			{
				fill.color = Color.green;
			}
			else if (JetSlider.value > 4)
			{
				fill.color = Color.yellow;
			}
			else 
			{
				fill.color = Color.red;
			}

			// nextBeep starts at 11, above the pickup value of 10, so the beep plays on the
			// first flight frame, then each time the gauge drains one more, once a second.
			if(JetSlider.value < nextBeep)
			{
				nextBeep = JetSlider.value - 1;
				SoundManager.Instance.PlayBeepSound();

			}
			idle.SetActive (true);
			run.SetActive (false);
		}
	}
	void PlayerFall()
	{

		hightScorer ();
        // Health is reset to 100 first, so this block fires once each time health reaches zero.
        if (health <= 0)
        {
            health = 100f;
            SoundManager.Instance.PlayDeathSound();
            GUIManager.Instance.OnGameOver();
			admob.Admob.Instance().loadInterstitial();

        }
		}


	
		/// <summary>
		/// This is public so FeetCollider can set it on landing.
		/// </summary>
		public  bool  onGround = true;


    void OnCollisionEnter2D(Collision2D colide)
	{
		idle.SetActive (false);
		run.SetActive (true);
		// Any collision switches to the running sprite.
		if (colide.gameObject.tag.Equals ("Collide Floor")) {
			JumpController.jump=false;
			
						
				}

        // This ends the game at once, whatever the health.
        if (colide.gameObject.tag == "Lower Collider Floor")
        {
            GUIManager.Instance.OnGameOver();
           
            SoundManager.Instance.PlayDeathSound();
			admob.Admob.Instance().loadInterstitial();
        }

    }




    void OnTriggerEnter2D(Collider2D colide)
	{

		Debug.Log ("---------My Name:" + gameObject.name);
		Debug.Log ("Collided With:" + colide.gameObject.name);
		if(colide.gameObject.tag =="Carrot")
		{
			SoundManager.Instance.PlayCarrotSound();
		 collectcarrot ++;
         PlayerPrefs.SetInt("highcarrot1", collectcarrot);
         // The object stays in the scene but can no longer be seen or collected again.
         colide.gameObject.GetComponent<SpriteRenderer>().enabled = false;


            colide.gameObject.GetComponent<Collider2D>().enabled = false;

            
            // Adds 10 health, capped at 100. For example, 95 becomes 100 and 85 becomes 95.
            if(health < 100)
            {
				float sum = health+10;
				if(sum < 100)
				{
					health=health+10;
				}
				if(sum >= 100) 
				{
					health =100;
				}
            }
        }
		
		// The tag is matched by substring. The pickup refills the gauge and resets the beep
		// threshold.
		if(colide.tag.Contains("JetMagnet"))
		{
			jet = true;
			JetSlider.value=fullJetGauge;
			nextBeep = 11;
			SoundManager.Instance.PlayJetSound();
					
			colide.gameObject.GetComponent<CircleCollider2D>().enabled = false;
            colide.gameObject.GetComponent<SpriteRenderer>().enabled = false;
     		colide.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled= false;
     		
			Invoke ("EndMagnet", 10f);
					}
		else if(colide.gameObject.name.Contains("coin"))
		{
			score ++;

            colide.gameObject.GetComponent<SpriteRenderer>().enabled = false;

            colide.gameObject.GetComponent<Collider2D>().enabled = false;
			   SoundManager.Instance.PlayCoinSound();

            

        }
		else if(colide.gameObject.tag == "Worm")
		{
			SoundManager.Instance.PlayWormSound();
            colide.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            colide.gameObject.GetComponent<Collider2D>().enabled = false;
            // There is no lower clamp here; PlayerFall handles values at or below zero.
            health = health - 5;
		}

	}

	/// <summary>
	/// Once jet is false, KeyControl returns to running and AppearTheJet hides the jetpack.
	/// </summary>
	void EndMagnet()
	{
		jet = false;
	}


}
