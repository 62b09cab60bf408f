/*
 * Runs the player's side-scrolling movement and a timed rotation of the level around it. A ground
 * check in FixedUpdate gates jumping in Update. Touching the object named Rotator switches Update
 * from reading input to turning the level each frame until rotateWorld finishes, and movement and
 * jumping are blocked while it turns.
 */
using System;
using UnityEngine;

[Serializable]
public class player_control : MonoBehaviour
{
    public float speed;
    public int jumpHeight;
    public bool isGround;
    public bool directionInvert;
    public int charDir;
    public int health;
    public float dirInvertTimer;
    public bool inRotation;
    public float rotationValue;

    public player_control()
    {
    }

    public virtual void Start()
    {
        this.speed = 5f;
        this.jumpHeight = 800;
        this.isGround = false;
        this.directionInvert = false;
        this.dirInvertTimer = 0;
        this.health = 100;
        this.inRotation = false;
        this.rotationValue = 0;
        this.charDir = 1;
    }

    public virtual void rotateWorld(int rotationAngle)
    {
        // Once more than 1.72 s of frame time has built up, the counter is reset and inRotation
        // cleared, so the next Rotator contact starts a fresh turn and Update goes back to reading
        // input.
        if (this.rotationValue > 1.72f)
        {
            this.rotationValue = 0;
            this.inRotation = false;
            return;
        }
        this.inRotation = true;
        this.rotationValue = this.rotationValue + Time.deltaTime;
        // Each frame's step grows with the accumulated time and is scaled by the frame's time, so
        // the turn comes to about 90 degrees at any frame rate; charDir sets the turn direction
        // about the player's position on the z axis.
        GameObject.Find("Level").transform.RotateAround(this.transform.position, Vector3.forward, -1 * this.charDir * this.rotationValue * Time.deltaTime * 60);
        this.transform.Translate(0.1f, 0, 0);
        this.transform.Translate(-0.1f, 0, 0);
    }

    public virtual void FixedUpdate()
    {
        // The player counts as grounded when some collider lies within 0.5 units straight below
        // its position.
        this.isGround = Physics.Raycast(this.transform.position, -Vector3.up, 0.5f);
    }

    public virtual void Jump()
    {
        this.GetComponent<Rigidbody>().AddForce(new Vector3(0, this.jumpHeight, 0));
    }

    public virtual void Invert()
    {
        // The toggle takes effect only after this half-second runs down in Update, and the timer
        // counts down only while the level is not rotating.
        this.dirInvertTimer = 0.5f;
        this.directionInvert = !this.directionInvert;
    }

    public virtual void DecrementHealth()
    {
        this.health -= 100;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Rotator")
        {
            this.inRotation = true;
        }
    }

    public virtual void Update()
    {
        if (!this.inRotation)
        {
            this.dirInvertTimer = this.dirInvertTimer - Time.deltaTime;
            var invertFactor = 1;
            // For example, after Invert the timer is 0.5, and about 0.5 s of frames later it
            // reaches 0 and both directions reverse. A second Invert before then restarts the wait
            // and toggles the flag back.
            if (this.dirInvertTimer <= 0 && this.directionInvert)
            {
                invertFactor = -1;
            }
            if (Input.GetKey("left") || Input.GetKey("a"))
            {
                this.charDir = -1;
                this.transform.position = this.transform.position - Vector3.right * this.speed * Time.deltaTime * invertFactor;
            }
            else if (Input.GetKey("right") || Input.GetKey("d"))
            {
                this.charDir = 1;
                this.transform.position = this.transform.position + Vector3.right * this.speed * Time.deltaTime * invertFactor * this.charDir;
            }
            if (this.isGround && Input.GetButtonDown("Jump"))
            {
                this.Jump();
            }
        }
        else
        {
            this.rotateWorld(45);
        }
    }

    public virtual void Main()
    {
    }
}
