/*
 * Tests each collision against the Obstakle tag.
 */
using UnityEngine;

public class Character : MonoBehaviour {

	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "Obstakle") {
		}
	}
}
