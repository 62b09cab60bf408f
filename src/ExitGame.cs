/*
 * Loads the scene named Ending as soon as an object named Player enters this object's trigger
 * collider.
 */
using System;
using UnityEngine;

[Serializable]
public class ExitGame : MonoBehaviour
{
    public ExitGame()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            Application.LoadLevel("Ending");
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
