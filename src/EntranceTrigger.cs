/*
 * Moves the player to fixed points when it enters trigger volumes: touching the object named
 * Entrance puts it at Trap1, and touching Trap2 puts it at Trap3.
 */
using System;
using UnityEngine;

[Serializable]
public class EntranceTrigger : MonoBehaviour
{
    public EntranceTrigger()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Only a collider on an object named exactly Player sets this off, and other objects pass
        // through with no effect.
        if (other.gameObject.name == "Player")
        {
            if (this.gameObject.name == "Entrance")
            {
                GameObject.Find("Player").transform.position = GameObject.Find("Trap1").transform.position;
            }
            else if (this.gameObject.name == "Trap2")
            {
                GameObject.Find("Player").transform.position = GameObject.Find("Trap3").transform.position;
            }
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
