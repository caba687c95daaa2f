using UnityEngine;

namespace CompleteProject
{
    public class CameraFollow : MonoBehaviour
    {
        public Transform target;					// The position that that camera will be following.
        public float smoothing = 5f;				// The speed with which the camera will be following.

        /// <summary>
        /// The offset is fixed once at Start, so the camera keeps the framing it had in the scene.
        /// </summary>
        Vector3 offset;								// The initial offset from the target.


        void Start ()
        {
            // Calculate the initial offset.
            offset = transform.position - target.position;
        }


        /// <summary>
        /// Inside FixedUpdate, Time.deltaTime is the fixed step. At 5 and 0.02 s, the camera closes
        /// 10% of the gap each step.
        /// </summary>
        void FixedUpdate ()
        {
            // Create a postion the camera is aiming for based on the offset from the target.
            Vector3 targetCamPos = target.position + offset;

            // Smoothly interpolate between the camera's current position and it's target position.
            transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);
        }
    }
}
