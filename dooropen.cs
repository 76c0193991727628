/*
 * Keeps both animators off until a trigger is entered, which starts ani, and exited, which starts
 * pani.
 */
using UnityEngine;

public class dooropen : MonoBehaviour {
    public Animator ani;
    public Animator pani;

	void Start () {
        ani.enabled = false;
        pani.enabled = false;
    }
    void Update() {
    }

    void OnTriggerEnter()
    {
            ani.enabled = true;
    }

    void OnTriggerExit()
    {
        pani.enabled = true;
    }
}
