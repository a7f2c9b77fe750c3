// Stand-in for the robot-controller plug-in (outside code that can't be had here): moves, flies, lands and picks a person up.
using UnityEngine;
using System.Collections;

public class HeroCtrl : MonoBehaviour
{
    public delegate void FlyingStopped();
    public static event FlyingStopped RobotFlyingStopped;

    public float h, v;
    public float speed = 5f;
    // doFly is the flight state: StartFlying and StopFlying set it, GamePlayManager may flip it.
    public bool doFly, doCombat;

    void Update()
    {
        transform.position += transform.TransformDirection(new Vector3(h, 0f, v)) * speed * Time.deltaTime;
    }

    public bool PlayerState()
    {
        return doFly;
    }

    public void StartFlying()
    {
        doFly = true;
    }

    public void StopFlying()
    {
        doFly = false;
        if (RobotFlyingStopped != null) RobotFlyingStopped();
    }

    public void PickUpPerson()
    {
        StartCoroutine(PickUp());
    }

    IEnumerator PickUp()
    {
        yield return new WaitForSeconds(1f);
        // The pick-up animation's event.
        GetComponent<HeroControllerExtension>().PersonPickedUp();
    }
}

public class HeroCamera : MonoBehaviour
{
    public float minAngleY = -60f, maxAngleY = 60f;
}
