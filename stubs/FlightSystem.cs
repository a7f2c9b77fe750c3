// Stand-in for the jet-flight plug-in (outside code that can't be had here): the jet flies forward at Speed and has hit points.
using UnityEngine;

public class FlightSystem : MonoBehaviour
{
    public float Speed;

    void Update()
    {
        transform.position += transform.forward * Speed * Time.deltaTime;
    }
}

public class DamageManager : MonoBehaviour
{
    public int HP = 100;
}
