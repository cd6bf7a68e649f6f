// Stand-in for the waypoint mover asset (SWS.splineMove): it moves its transform along its
// waypoints at its speed in scaled time and, at the last one, raises onEndDelegate once.
using System;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        /// <summary>
        /// Raised by each mover that reaches the end of its path.
        /// </summary>
        public static Action onEndDelegate;
        public Vector3[] waypoints;
        public float speed = 1;
        int next;

        void Update()
        {
            float step = speed * Time.deltaTime;
            while (next < waypoints.Length)
            {
                Vector3 from = transform.position;
                Vector3 to = waypoints[next];
                float dx = to.x - from.x, dy = to.y - from.y, dz = to.z - from.z;
                float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
                if (distance > step)
                {
                    float part = step / distance;
                    transform.position = new Vector3(from.x + dx * part, from.y + dy * part, from.z + dz * part);
                    return;
                }
                transform.position = to;
                step -= distance;
                next++;
                if (next == waypoints.Length && onEndDelegate != null)
                {
                    onEndDelegate();
                }
            }
        }
    }
}
