using System;
using UnityEngine;

[Serializable]
public class rotatingStubborn : MonoBehaviour
{
    public rotatingStubborn()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void checkForGravity()
    {
        // The block falls only when its rotation is exactly the identity, since Quaternion
        // equality tolerates only tiny differences.
        if (this.transform.rotation == Quaternion.identity)
        {
            this.GetComponent<Collider>().attachedRigidbody.useGravity = true;
        }
        else
        {
            this.GetComponent<Collider>().attachedRigidbody.useGravity = false;
        }
    }

    public virtual void Update()
    {
        // Rechecked every frame because rotating the level tilts this block away from level and
        // back.
        this.checkForGravity();
    }

    public virtual void Main()
    {
    }
}
