using UnityEngine;

/// <summary>
/// Spawns copies in a line spaced by the gap, and one more each frame when looping.
/// </summary>
public class SpawnSelf : MonoBehaviour
{
    public GameObject spawn;
    private Transform spawnat;
    public int amount;

    private Vector3 change = Vector3.zero;
    public int gapX;
    public int gapY;
    public int gapZ;

    public bool loop;

    // Start is called before the first frame update
    void Start()
    {
        // A cursor of its own, so moving it leaves the prefab's stored position as it is.
        spawnat = new GameObject(spawn.name + " Cursor").transform;
        spawnat.position = spawn.transform.position;
        spawnat.rotation = spawn.transform.rotation;

        change.x = gapX;
        change.y = gapY;
        change.z = gapZ;

        for (int i = 0; i < amount; i++)
        {
            Instantiate(spawn, spawnat.position, spawnat.rotation);
            spawnat.position = spawnat.position + change;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (loop)
        {
            Instantiate(spawn, spawnat.position, spawnat.rotation);
            spawnat.position = spawnat.position + change;
        }
    }
}
