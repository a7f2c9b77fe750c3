// Stand-in for the car-controller plug-in's camera (outside code that can't be had here): follows the car it is given.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Vector3 offset = new Vector3(0f, 3f, -8f);
    GameObject car;

    public void SetPlayerCar(GameObject car)
    {
        this.car = car;
    }

    void LateUpdate()
    {
        if (car != null) transform.position = car.transform.position + offset;
    }
}
