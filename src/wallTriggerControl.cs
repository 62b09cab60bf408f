/*
 * When an object named Player enters this trigger, the seven objects Box048 through Box054 each
 * receive a Rigidbody with gravity switched off. This turns them into physics bodies that
 * collisions can push but that do not fall on their own.
 */
using System;
using UnityEngine;

[Serializable]
public class wallTriggerControl : MonoBehaviour
{
    public wallTriggerControl()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            // Each box gets its Rigidbody before its collider's attachedRigidbody is read, so that
            // property has a body to return when gravity is turned off.
            GameObject.Find("Box048").AddComponent(typeof(Rigidbody));
            GameObject.Find("Box048").GetComponent<Collider>().attachedRigidbody.useGravity = false;
            GameObject.Find("Box049").AddComponent(typeof(Rigidbody));
            GameObject.Find("Box049").GetComponent<Collider>().attachedRigidbody.useGravity = false;
            GameObject.Find("Box050").AddComponent(typeof(Rigidbody));
            GameObject.Find("Box050").GetComponent<Collider>().attachedRigidbody.useGravity = false;
            GameObject.Find("Box051").AddComponent(typeof(Rigidbody));
            GameObject.Find("Box051").GetComponent<Collider>().attachedRigidbody.useGravity = false;
            GameObject.Find("Box052").AddComponent(typeof(Rigidbody));
            GameObject.Find("Box052").GetComponent<Collider>().attachedRigidbody.useGravity = false;
            GameObject.Find("Box053").AddComponent(typeof(Rigidbody));
            GameObject.Find("Box053").GetComponent<Collider>().attachedRigidbody.useGravity = false;
            GameObject.Find("Box054").AddComponent(typeof(Rigidbody));
            GameObject.Find("Box054").GetComponent<Collider>().attachedRigidbody.useGravity = false;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
