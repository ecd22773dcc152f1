/*
 * On contact with the character, triggers the game controller's speed-up once, then destroys
 * itself.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Character")
        {
            GameController.Instance.SpeedUp();
            Destroy(this.gameObject);
        }
    }
}
