/*
 * Destroys its own game object delay seconds after Start, via a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Destroyer : MonoBehaviour {
	public float delay;
	// Use this for initialization
	void Start () {
		StartCoroutine (Destr ());
		
	}

	IEnumerator Destr(){
		yield return new WaitForSeconds (delay);
		Destroy (this.gameObject);
	}
	
}
