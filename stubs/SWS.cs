// Stand-in for the SWS spline-move plug-in (outside code that can't be had here): moves its object forward at its speed while moving.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public float speed = 5f;
        // Starts moving by itself, as the ambulance does before AmbulanceHandler pauses it.
        public bool onStart;
        bool moving;
        float pause;

        void Start()
        {
            if (onStart) StartMove();
        }

        public void StartMove()
        {
            moving = true;
        }

        public void Pause(float seconds)
        {
            pause = seconds;
        }

        public void Stop()
        {
            moving = false;
        }

        void Update()
        {
            if (pause > 0f) pause -= Time.deltaTime;
            else if (moving) transform.position += transform.forward * speed * Time.deltaTime;
        }
    }
}
