/*
 * When an object tagged Character enters its trigger, spawns an effect, loses the game, and
 * destroys itself if isDestroyable.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

	public GameObject Effect;
	public bool isDestroyable = true;

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Character") {
			Instantiate (Effect, transform.position, default(Quaternion));
			GameController.Instance.LoseGame ();
			if(isDestroyable)
			Destroy (this.gameObject);

		}
	}

}
