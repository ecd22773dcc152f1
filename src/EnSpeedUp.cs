/*
 * Pickup: on Character contact, calls EnemySpeedUp and destroys itself.
 */
using UnityEngine;

public class EnSpeedUp : MonoBehaviour {

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Character") {
			GameController.Instance.EnemySpeedUp ();
			Destroy (this.gameObject);
		}
	}
}
