/*
 * Lays out a grid of prefab copies by walking a cursor transform: each row places amount copies
 * stepping along x, then moves the cursor back to the row's start and on along z. Start builds
 * amount rows at once; with loop set, Update adds one more row per frame from where the cursor
 * stopped. Rows can get randomized gaps, copies a random yaw, and a limited number of rows an
 * extra object at their end. Each copy's position is recorded in the point map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpawnRecursively : MonoBehaviour
{
    public GameObject spawn;
    private Transform spawnat;
    private Vector3 change = Vector3.zero;
    private Vector3 orgPos = Vector3.zero;

    [Space(20)]
    public Vector2flat gap = new Vector2flat(0, 0);

    [Space(20)]
    public int amount;

    [Space(20)]
    public int rotateBy = 90;

    [Space(20)]
    public bool rotateRandomly = true;
    public int rotateRandomlyMaxAmount = 4;

    [Space(20)]
    public bool spawnObjectAtEndEnabled = true;

    public Vector3 spawnObjectAtEndRotation = Vector3.zero;

    [Space(20)]
    public int spawnObjectAtEndAmount = 1;

    [Space(20)]
    public bool loop;

    [Space(20)]
    public bool RandomizeGap;

    public int RandomizeGapRange;
    private System.Random rnd = new System.Random();

    public int rotateRandomlyMinAmount;

    [Space(20)]
    public GameObject spawnObjectAtEnd;

    private PointMap map = new PointMap();

    private int multiplier;

    private int changedGapX;
    private int changedGapZ;

    // Start is called before the first frame update
    void Start()
    {
        // With no end object assigned, -1 keeps the row-end check from ever passing, so none is
        // spawned.
        if (!spawnObjectAtEnd)
        {
            spawnObjectAtEndAmount = -1;
        }

        // Moves a cursor of its own from where the prefab stands, so later copies start from where
        // the last grid ended and the prefab keeps its position and rotation.
        spawnat = new GameObject(spawn.name + " Cursor").transform;
        spawnat.position = spawn.transform.position;
        spawnat.rotation = spawn.transform.rotation;

        // Setup gap, to make it easier to change in the unity editor
        change.x = gap.x;
        change.y = 0;
        change.z = gap.z;
        orgPos = spawn.transform.position;

        for (int i = 0; i < amount; i++)
        {
            if (RandomizeGap)
            {
                // Next excludes its upper bound, so gap 10 and range 2 give 8 to 11; range 0 gives
                // exactly the gap, and a negative range throws.
                changedGapX = rnd.Next((int)gap.x - RandomizeGapRange, (int)gap.x + RandomizeGapRange);
                changedGapZ = rnd.Next((int)gap.z - RandomizeGapRange, (int)gap.z + RandomizeGapRange);
                change.x = changedGapX;
                change.y = 0;
                change.z = changedGapZ;
            }
            for (int j = 0; j < amount; j++)
            {
                Instantiate(spawn, spawnat.position, spawnat.rotation);
                map.Add(spawnat.position);
                spawnat.position = spawnat.position + new Vector3(change.x, 0, 0);

                if (rotateRandomly)
                {
                    // With min 0, max 4 and rotateBy 90 the yaw is 0, 90, 180 or 270; it is set
                    // absolutely and applies to the next copy placed, not the one just made.
                    multiplier = rnd.Next(rotateRandomlyMinAmount, rotateRandomlyMaxAmount);
                }
                else
                {
                    multiplier = 0;
                }

                spawnat.rotation = Quaternion.Euler(0, rotateBy * multiplier, 0);
            }
            if (spawnObjectAtEndAmount > 0)
            {
                Instantiate(spawnObjectAtEnd, spawnat.position, Quaternion.Euler(spawnObjectAtEndRotation));
                spawnObjectAtEndAmount -= 1;
            }
            // Example: amount 3 and gap x 10 place copies at x 0, 10 and 20 and leave the cursor
            // at 30, where any end object goes; subtracting 3 × 10 returns to x 0 and the row
            // steps on by gap z. Using this row's own change.x keeps rows aligned even with
            // randomized gaps.
            spawnat.position = spawnat.position + new Vector3((change.x * amount) * -1, 0, change.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame adds exactly one row, with the same gap, rotation and end-object rules as a
        // row built in Start.
        if (loop)
        {
            if (RandomizeGap)
            {
                changedGapX = rnd.Next((int)gap.x - RandomizeGapRange, (int)gap.x + RandomizeGapRange);
                changedGapZ = rnd.Next((int)gap.z - RandomizeGapRange, (int)gap.z + RandomizeGapRange);
                change.x = changedGapX;
                change.y = 0;
                change.z = changedGapZ;
            }
            for (int i = 0; i < amount; i++)
            {
                Instantiate(spawn, spawnat.position, spawnat.rotation);
                map.Add(spawnat.position);
                spawnat.position = spawnat.position + new Vector3(change.x, 0, 0);

                if (rotateRandomly)
                {
                    multiplier = rnd.Next(rotateRandomlyMinAmount, rotateRandomlyMaxAmount);
                }
                else
                {
                    multiplier = 0;
                }

                spawnat.rotation = Quaternion.Euler(0, rotateBy * multiplier, 0);
            }
            if (spawnObjectAtEndAmount > 0)
            {
                Instantiate(spawnObjectAtEnd, spawnat.position, Quaternion.Euler(spawnObjectAtEndRotation));
                spawnObjectAtEndAmount -= 1;
            }
            spawnat.position = spawnat.position + new Vector3((change.x * amount) * -1, 0, change.z);
        }
    }

    private void OnDrawGizmos()
    {
    }
}
