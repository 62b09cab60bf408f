/*
 * Links four gate triggers in two pairs, Gate11 with Gate12 and Gate21 with Gate22, moving a
 * player who enters one gate to its partner. The same script serves every gate, and the branch
 * taken depends on the name of the object it sits on.
 */
using System;
using UnityEngine;

[Serializable]
public class Teleportation : MonoBehaviour
{
    public Teleportation()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            if (this.gameObject.name == "Gate11")
            {
                // The arrival point is offset from the partner gate by 2 units along negative x
                // and 1 unit up, so a partner gate at (10, 0, 0) puts the player at (8, 1, 0).
                GameObject.Find("Player").transform.position = GameObject.Find("Gate12").transform.position + new Vector3(-2, 1, 0);
            }
            else if (this.gameObject.name == "Gate12")
            {
                GameObject.Find("Player").transform.position = GameObject.Find("Gate11").transform.position + new Vector3(-2, 1, 0);
            }
            else if (this.gameObject.name == "Gate21")
            {
                GameObject.Find("Player").transform.position = GameObject.Find("Gate22").transform.position + new Vector3(-2, 1, 0);
            }
            else if (this.gameObject.name == "Gate22")
            {
                GameObject.Find("Player").transform.position = GameObject.Find("Gate21").transform.position + new Vector3(-2, 1, 0);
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
