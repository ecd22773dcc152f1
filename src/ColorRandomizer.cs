/*
 * Fades one material of the mesh toward random colors, picking a new target from the current color
 * each time a fade completes.
 */
using UnityEngine;

public class ColorRandomizer : MonoBehaviour {

	Material myMat;
	public int materialNumber = 1;
	public bool brightessColors = true;
	Color32 current,next;
	float lerp;
	float speed = 1f;

	// Use this for initialization
	void Start () {
		myMat = GetComponent<MeshRenderer> ().materials [materialNumber];
		speed = Random.Range (0.5f, 1.25f);
		Reset ();
	}
	
	void FixedUpdate () {
		// At speed 0.5 a fade lasts about 2 seconds; at 1.25, about 0.8 seconds.
		lerp += Time.fixedDeltaTime * speed;
		if (lerp < 1) {
			myMat.color = Color32.Lerp (current, next, lerp);
		} else {
			Reset ();
		}

	}


	void Reset(){
		lerp = 0;
		current = myMat.color;
		if (brightessColors)
			next = Random.ColorHSV (0, 1, 0, 1, 1, 1);
		else
			next = Random.ColorHSV ();
	}
}
