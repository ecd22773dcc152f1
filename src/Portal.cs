/*
 * On contact with the character, plays the effect, moves the player root to x 0, y 0 at the
 * target's z, and plays the effect again where the model lands.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    public Transform targetForTeleport;
    public GameObject Effect;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Character")
        {
            Instantiate(Effect, PlayerController.Instance.playerModel.position, new Quaternion());
            PlayerController.Instance.transform.position = new Vector3(0, 0, targetForTeleport.transform.position.z);
            Instantiate(Effect, PlayerController.Instance.playerModel.position, new Quaternion());
        }
    }
}
