/*
 * Money pickup with a random value: on start it picks 50, 100 or 200 and shows the matching child
 * visual, and on touching the character it spawns effects, credits the amount to the game
 * controller and destroys itself.
 */
using UnityEngine;

public class Money : MonoBehaviour
{
    private int moneys;
    private void Start()
    {
        // The integer Range excludes 3, so only cases 0 to 2 occur, and higher values show
        // lower-index children (200 shows child 0).
        switch (Random.Range(0, 3))
        {
            case 0:
                this.moneys = 50;
                this.transform.GetChild(2).gameObject.SetActive(true);
                break;
            case 1:
                this.moneys = 100;
                this.transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 2:
                this.moneys = 200;
                this.transform.GetChild(0).gameObject.SetActive(true);
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Character")
        {
            Instantiate(GameController.Instance.MoneysParticle, this.transform.position, GameController.Instance.MoneysParticle.transform.rotation);
            if (PlayerPrefs.GetInt("SFX") == 1)
                Instantiate(Resources.Load("Sound_Moneys"), this.transform.position, new Quaternion());
            GameController.Instance.AddMoneys(this.moneys);

            Destroy(this.gameObject);
        }
    }
}
