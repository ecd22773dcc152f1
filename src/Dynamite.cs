/*
 * On Character contact, spawns an effect, calls Enemy.Dead on every object tagged Enemy, then
 * destroys itself.
 */
using UnityEngine;

public class Dynamite : MonoBehaviour {

	public GameObject Effect;

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Character") {
			Instantiate (Effect, transform.position, default(Quaternion));
			GameObject[] AllEnemys = GameObject.FindGameObjectsWithTag ("Enemy");
			for (int i = AllEnemys.Length -1; i >= 0; i--) {
				AllEnemys [i].GetComponent<Enemy> ().Dead ();
			}
			Destroy (this.gameObject);
		}
	}
}
