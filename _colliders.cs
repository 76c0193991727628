/*
 * Ends the game with "Lost Goods" when this object's collider hits one tagged ground.
 */
using UnityEngine;

public class _colliders : MonoBehaviour {
    public GameOver gm;
	void Start () {
	}
	void Update () {
	}

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "ground")
        {
            gm._GameOver("Lost Goods");
        }
    }
}
