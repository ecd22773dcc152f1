/*
 * Destroys this object once the player is at least 10 units past it on z.
 */
using UnityEngine;

public class Trash : MonoBehaviour
{

    private void FixedUpdate()
    {
        if (PlayerController.Instance.transform.position.z - 10 >= transform.position.z)
        {
            Destroy(this.gameObject);
        }
    }
}
