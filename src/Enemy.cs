/*
 * Chases the player each physics step, and is pushed back along negative z by BackByWave; hitting
 * an Obstakle kills it, while touching the Character loses the game.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public float speed;
	Rigidbody myRb;
	bool goBack;
	Vector3 startBack,endBack;
	float backLerp;
	// Use this for initialization
	void Start () {
		myRb = GetComponent<Rigidbody> ();
		
	}
	
	void FixedUpdate () {
		myRb.velocity = Vector3.zero;
		transform.LookAt (PlayerController.Instance.playerModel);
		if (!goBack) {
			// Moves up to enemySpeed units per physics step toward its first child, whose position
			// follows the rotation LookAt just set.
			transform.position = Vector3.MoveTowards (transform.position, transform.GetChild (0).position, GameController.Instance.enemySpeed);
		} else {
			// At 1.5 per second, the 2.5-unit knockback takes about 0.67 seconds.
			backLerp += Time.fixedDeltaTime * 1.5f;
			transform.position = Vector3.Lerp (startBack, endBack, backLerp);
			if(backLerp >= 1)
			{
				goBack = false;
			}
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "Obstakle") {
			Dead ();

		}else if(collision.gameObject.tag == "Character"){
			GameController.Instance.LoseGame ();
		}
	}

	public void Dead(){
		Instantiate (GameController.Instance.EnemyDeadParticle, transform.position, default(Quaternion));
		Destroy (this.gameObject);
	}

	public void BackByWave(){
		backLerp = 0;
		startBack = transform.position;
		endBack = transform.position;
		endBack.z -= 2.5f;
		goBack = true;
	}
}
