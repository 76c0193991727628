/*
 * Holds left/right flags; Update also runs in edit mode, so inspector changes are settled at once.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class AICarDetector : MonoBehaviour
{
    public bool thisRight;
    public bool thisLeft;
    public bool turnLeft;
    public bool turnRight;

    public virtual void Update()
    {
        // If both flags are set, thisLeft is cleared here, so thisRight wins and the next block is
        // skipped.
        if (thisRight)
        {
            thisLeft = false;
            thisRight = true;
        }
        if (thisLeft)
        {
            thisRight = false;
            thisLeft = true;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Car")
        {
        }
    }

    public virtual void Main()
    {
    }
}
