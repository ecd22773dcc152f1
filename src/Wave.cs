/*
 * On contact with the character, plays the effect, calls BackByWave on every object tagged Enemy,
 * then destroys itself. Each tagged object needs an Enemy component.
 */
using UnityEngine;

public class Wave : MonoBehaviour
{
    public GameObject effect;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Character")
        {
            Instantiate(effect, this.transform.position, new Quaternion());
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject item in enemies)
            {
                item.GetComponent<Enemy>().BackByWave();
            }
            Destroy(this.gameObject);
        }
    }
}
