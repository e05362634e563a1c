using System;
using UnityEngine;

public class RandomCamPosition : MonoBehaviour
{
    private System.Random rand = new System.Random();

    // Start is called before the first frame update
    void Start()
    {
        // The camera starts at height 10 with X and Z each from 10 to 69.
        transform.position = new Vector3(rand.Next(10, 70), 10, rand.Next(10, 70));
    }

    // Update is called once per frame
    void Update()
    {
    }
}
