using System.Collections.Generic;
using UnityEngine;

public class RandomCube : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Hides 3 to 5 distinct children. The object needs at least hideCount children, or the
        // loop never ends.
        int hideCount = Random.Range(3, 6);
        List<int> hidden = new List<int>();
        while (hidden.Count != hideCount)
        {
            int r = Random.Range(0, transform.childCount);
            if (hidden.Contains(r) == false)
            {
                hidden.Add(r);
            }
        }
        foreach (int i in hidden)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
