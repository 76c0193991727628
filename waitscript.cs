/*
 * On start, schedules two hoMove components to be enabled after delays of time and time1 seconds.
 */
using UnityEngine;

public class waitscript : MonoBehaviour {
    /// <summary>
    /// Needs at least two entries, since set1active and set2active enable indices 0 and 1.
    /// </summary>
    public hoMove[] hm;
    public float time, time1;
    public Light light;
    public Light carLight;
    public float timethink = 5000;
    public float lightint = 0.01f;

    // Use this for initialization
    void Start () {
        Invoke("set1active", time);
        Invoke("set2active", time1);
    }

    // Update is called once per frame
    void Update () {
	}
    public void set1active(){
        hm[0].enabled = true;
    }
    public void set2active() {
        hm[1].enabled = true;
    }
}
