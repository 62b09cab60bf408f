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
        // Identity rotation; the block falls only when its rotation is exactly this, since
        // Quaternion equality tolerates only tiny differences.
        var angle0 = new Quaternion(0, 0, 0, 1);
        if (this.transform.rotation == angle0)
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
