using System;
using UnityEngine;

/// <summary>
/// First-person controller: mouse look, walking with a run multiplier, head shake and a random
/// spawn.
/// </summary>
public class Player : MonoBehaviour
{
    public Vector3 turn;
    public Vector3 rot = Vector3.zero;

    public Rigidbody rb;

    public Transform tr;
    public Transform CamTr;

    public float speed;
    public float runMultiplier = 1.5f;

    public float shakeIntensity;
    private float amount;
    private float run;
    private float shake;

    /// <summary>
    /// Spawning is put off until the first Update, after every Start has run.
    /// </summary>
    private bool latestart = true;

    private System.Random random = new System.Random();

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        latestart = true;
    }

    // Later start
    private void LateStart()
    {
        RandomSpawn();
    }

    // Update is called once per frame
    void Update()
    {
        // Rotation
        turn.x += Input.GetAxisRaw("Mouse X");
        // Kept within the pitch clamp below, so moving the mouse back turns the view at once.
        turn.y += Input.GetAxisRaw("Mouse Y");
        turn.y = Mathf.Clamp(turn.y, -90 / speed, 90 / speed);

        // Update Position
        UpdateMovement();

        // Place player in the correct position
        if (tr.position.y < -100)
        {
            tr.position = Vector3.zero;
            // Throws after teleporting, so the rest of this Update, including movement updates for
            // this frame, is skipped.
            throw new Exception("Player outside of allowed area, teleporting back to 0,0,0");
        }

        // Shake on move
        if (Input.GetAxisRaw("Vertical") != 0 || Input.GetAxisRaw("Horizontal") != 0)
        {
            shake = (float)Math.Sin(amount * speed * run) * shakeIntensity;
        }
        else
        {
            shake = 0;
        }

        // Grows every frame, so the shake phase depends on frame rate.
        amount += 0.1f;

        if (latestart)
        {
            LateStart();
            latestart = false;
        }
    }

    /// <summary>
    /// Update the position of the player
    /// </summary>
    private void UpdateMovement()
    {
        // Speed is used twice, so the step grows with its square: speed 2 and run 1.5 give 2*1.5*2
        // = 6 units per second.
        Vector3 newPos = Vector3.zero;

        // Yaw
        rot.y = turn.x * speed;
        // Pitch
        rot.x = -turn.y * speed;
        // Roll
        rot.z = 0f;

        // Gets run multiplier
        if (Input.GetButton("Run"))
        {
            run = runMultiplier;
        }
        else
        {
            run = 1f;
        }

        // Sets movement direction
        newPos = tr.rotation * Vector3.forward * Input.GetAxisRaw("Vertical") * speed * run +
                tr.rotation * Vector3.right * Input.GetAxisRaw("Horizontal") * speed * run;

        // Moves player
        rb.MovePosition(rb.position + (newPos * speed * Time.deltaTime));

        // Clamp pitch between -90 and 90 degrees
        if (rot.x > 90)
        {
            rot.x = 90;
        }
        else if (rot.x < -90)
        {
            rot.x = -90;
        }

        // Turn player and based on input
        tr.localRotation = Quaternion.Euler(0f, rot.y, 0f);
        CamTr.localRotation = Quaternion.Euler(rot.x, 0, shake);
    }

    /// <summary>
    /// Spawn the player somewhere random
    /// </summary>
    public void RandomSpawn()
    {
        // X is 10 to 99 and Z is 10 to 79, because the upper bound of Random.Next is excluded.
        tr.position = new Vector3(random.Next(10, 100), 2, random.Next(10, 80));
        tr.rotation = Quaternion.Euler(new Vector3(0, random.Next(0, 360), 0));
    }
}
