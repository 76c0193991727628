using System;
using UnityEngine;

[Serializable]
public class trailerscript : MonoBehaviour
{
    public AudioClip breaksoud;
    public AudioClip diconnectbodysounds;
    public ConfigurableJoint myJoint;

    public virtual void Start()
    {
        myJoint = GetComponent<ConfigurableJoint>();
        // This setting is global, and this script never restores it.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
