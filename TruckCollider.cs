/*
 * Each frame, measures the truck's distance to the Parking object. Within 9 units, it reports
 * completion through gm, destroys the target and saves progress in PlayerPrefs. Entering any
 * trigger reports a crash instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckCollider : MonoBehaviour {


    public float AIdist;
    public float parkingdist;
    public GameObject Parking;
    public GameOver gm;
    void Start()
    {

  
    }

    void Update()
    {
        // Once Parking has been destroyed, the check stops, so completion is handled only once.
        if (!Parking)
            return;
       parkingdist = Vector3.Distance(transform.position, Parking.transform.position);
        if (parkingdist < 9f)
        {
            gm.LevelComplete("Finished");
            DestroyImmediate(Parking.gameObject);
            // Scene 1 saves 1 unless 2 is already saved, and scene 2 saves 2, both under the key "level1".
            if (Application.loadedLevel == 1 && PlayerPrefs.GetInt("level1") < 1)
            {
             
                PlayerPrefs.SetInt("level1", 1);
            }
            if (Application.loadedLevel == 2)
            {
               
                PlayerPrefs.SetInt("level1", 2);
            }

        }
    }
    void OnTriggerEnter()
    {
        gm._GameOver("Crashed");

    }
   

}
