/*
 * Ends a rooftop fire cut-scene after delay seconds. The cut-scene camera and the dummy vehicles
 * are turned off. The real ambulance, the fire car, the characters and the picking point are
 * turned on. Then ShowLevelObjective is raised if anything subscribes to it.
 */
using UnityEngine;
using System.Collections;

public class RoofTopFireHandler : MonoBehaviour {

    public GameObject pickingPoint;
    public GameObject cutSceneCam;
    public GameObject dummyAmbulance;
    public GameObject dummyFireCar;
    public GameObject realAmbulance;
    public GameObject realFireCar;
    public GameObject characters;
    public float delay;
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    // Use this for initialization
    void Start () {
        StartCoroutine(BuildingOnFire());
      
    }
    IEnumerator BuildingOnFire()
    {
        yield return new WaitForSeconds(delay);
        cutSceneCam.SetActive(false);
        dummyAmbulance.SetActive(false);
        dummyFireCar.SetActive(false);
        characters.SetActive(true);
        realAmbulance.SetActive(true);
        realFireCar.SetActive(true);
        pickingPoint.SetActive(true);
        if (ShowLevelObjective != null)
            ShowLevelObjective();
    }
}
