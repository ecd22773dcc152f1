using System.Collections.Generic;
using UnityEngine;

public class RandomCube : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Hides 3 to 5 distinct children. The object needs at least as many children as cc, or the
        // loop never ends.
        int cc = Random.Range(3, 6);
        List<int> a = new List<int>();
        while (a.Count != cc)
        {
            int r = Random.Range(0, transform.childCount);
            if (a.Contains(r) == false)
            {
                a.Add(r);
            }
        }
        foreach (int i in a)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
