/*
 * Plays a clip loaded from Resources in Start, one second after this body touches something tagged
 * "ground".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class colliders : MonoBehaviour
{
    public AudioClip diconnectbodysounds;

    public virtual void Start()
    {
        diconnectbodysounds = (AudioClip)Resources.Load("Glass_Break-alex_example-958181291");
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Unity runs an IEnumerator OnCollisionEnter as a coroutine; the wait sits inside the loop, so
    /// each ground contact adds another second and another playback.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter(Collision collision)
    {
        ContactPoint[] contacts = collision.contacts;
        for (int i = 0; i < contacts.Length; i++)
        {
            if (contacts[i].otherCollider.tag.Equals("ground"))
            {
                yield return new WaitForSeconds(1);
                GetComponent<AudioSource>().PlayOneShot(diconnectbodysounds);
            }
        }
    }

    public virtual void Main()
    {
    }
}
