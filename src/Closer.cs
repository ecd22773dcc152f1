/*
 * UI helpers that destroy or hide a given object, first spawning a click sound at the player when
 * the SFX preference is 1.
 */
using UnityEngine;

public class Closer : MonoBehaviour {

	public void DestroyObject(GameObject obj){
		if (PlayerPrefs.GetInt ("SFX") == 1) {
			Instantiate (Resources.Load ("Sound_Click"), PlayerController.Instance.transform.position, default(Quaternion));
		}
		Destroy (obj);
	}

	public void DeactivateObject(GameObject obj){
		if (PlayerPrefs.GetInt ("SFX") == 1) {
			Instantiate (Resources.Load ("Sound_Click"), PlayerController.Instance.transform.position, default(Quaternion));
		}
		obj.SetActive (false);
	}
	
}
