using UnityEngine;

public class RandomObstakle : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Turns on exactly one random child; the rest are expected to start inactive.
        transform.GetChild(Random.Range(0, transform.childCount)).gameObject.SetActive(true);
	}
}
