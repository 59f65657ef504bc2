/*
 * Drives the player. Each jump key press sets an upward velocity and briefly enlarges the rocket
 * flame, and passing a "Scorer" trigger adds a point. Death, called by KillPlayerScript, scatters
 * the body as debris, removes the player, stops the manager, shows retry and hides the score text.
 * The score text and the animator's vSpeed are refreshed every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerMovementScript : MonoBehaviour {

	public int jumpForce;
	public GUIText scoreText;
	public int score;

	public GameObject fireEffect;
	public AudioClip burst;
	public AudioClip bell;
	public GameObject explosion;

	public GameObject head;
	public GameObject rocketGib;
	public GameObject rocketGibBig;
	public GameObject blood;
	public GameObject blood2;
	public GameObject blood3;
	public GameObject blood4;
	public GameObject leg;
	public GameObject chest;
	public GameObject tail;

	public Transform rocketPos;
	public Transform headPos;
	public Transform tailPos;
	public Transform legPos;
	public Transform chestPos;

	public GameObject manager;
	public GameObject retry;

	private Animator anim;

	void Start ()
	{
		anim = GetComponent<Animator>();
	}

	void Update ()
	{
	scoreText.text = score.ToString();
		// The animator parameter vSpeed tracks vertical velocity every frame.
		anim.SetFloat("vSpeed", rigidbody2D.velocity.y);

		//For jumping
		if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0))
		{
		// Each press starts its own coroutine, so when jumps overlap, the earlier one's reset can
		// shrink the flame while a later jump is still in its 0.3 second window.
		StartCoroutine("Jump");	
		}
	}

	//For scorer
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Scorer") {
			score++;
			// Destroying the scorer keeps the same trigger from counting again.
			Destroy (other.gameObject);
			audio.PlayOneShot(bell);
		}
	}

	IEnumerator Jump()
	{
		float scale = 3;
				
		// Velocity is replaced rather than added to, so every jump gives the same rise however
		// fast the player was falling.
		rigidbody2D.velocity = new Vector3(0,jumpForce,0);
		// Bigger trail effect size
		fireEffect.transform.localScale = new Vector2(2,scale);
		// Because of bigger trail effect, push the trail forward
		fireEffect.transform.localPosition = new Vector3(-1.3f, -0.03f, 0);
		// Play "Burst" sound clip on jump
		audio.PlayOneShot(burst);
		// The flame stays enlarged for 0.3 seconds, then its default size and position come back.
		yield return new WaitForSeconds(0.3f);
		// Reset settings
		fireEffect.transform.localScale = new Vector2(2,2);
		fireEffect.transform.localPosition = new Vector3(-1.05f, 0.06f, 0);
	}
	public void Death()
	{
		// Gib spawning
		Instantiate (head, headPos.position, headPos.rotation);
		Instantiate (chest, chestPos.position, chestPos.rotation);
		Instantiate (leg, legPos.position, legPos.rotation);
		// Some pieces spawn more than once: two legs, two of the first blood, and three of each
		// rocket piece.
		Instantiate (leg, legPos.position, legPos.rotation);
		Instantiate (tail, tailPos.position, tailPos.rotation);
		Instantiate (blood, transform.position, transform.rotation);
		Instantiate (blood2, transform.position, transform.rotation);
		Instantiate (blood3, transform.position, transform.rotation);
		Instantiate (blood4, transform.position, transform.rotation);
		Instantiate (blood, transform.position, transform.rotation);
		Instantiate (rocketGib, rocketPos.position, rocketPos.rotation);
		Instantiate (rocketGib, rocketPos.position, rocketPos.rotation);
		Instantiate (rocketGib, rocketPos.position, rocketPos.rotation);
		Instantiate (rocketGibBig, rocketPos.position, rocketPos.rotation);
		Instantiate (rocketGibBig, rocketPos.position, rocketPos.rotation);
		Instantiate (rocketGibBig, rocketPos.position, rocketPos.rotation);
		Instantiate (explosion, transform.position, transform.rotation);

		// Unity destroys the object at the end of the frame, so the lines below still run.
		Destroy (gameObject);

		// Deactivating the manager also stops its spawning coroutine.
		manager.SetActive(false);
		retry.SetActive(true);
		scoreText.gameObject.SetActive (false);
	}
}
