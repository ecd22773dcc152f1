/*
 * Holds the camera at the offset from the player captured at Start, and switches the animator
 * between pause and game views.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour {
	public static CameraFollower Instance;
	Vector3 offset;


	void Awake(){
		Instance = this;

	}

	public void SetToGame(){
		GetComponent<Animator> ().Play ("PauseToGame");
	}

	public void SetPauseView(){
		GetComponent<Animator> ().Play ("PauseIdle");
	}


	// Use this for initialization
	void Start () {
		// PlayerController.Instance must already be set here, or this throws.
		offset = PlayerController.Instance.transform.position - transform.position;
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.position = PlayerController.Instance.transform.position - offset;
	}
}
