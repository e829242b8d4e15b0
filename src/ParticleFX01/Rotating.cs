/*
 * Spins the object by rotationSpeed degrees per second about its own or world axes, and
 * ForcedRotation applies a whole time span at once; speed (0, 90, 0) for time 2 turns it 180
 * degrees about Y.
 */
using UnityEngine;

namespace ParticleFX01
{
    public class Rotating : MonoBehaviour
    {
        public Vector3 rotationSpeed = Vector3.zero;
        public Space relativeTo = Space.Self;

        private void Update()
        {
            transform.Rotate(rotationSpeed * Time.deltaTime, this.relativeTo);
        }

        public void ForcedRotation(float time)
        {
            transform.Rotate(rotationSpeed * time, this.relativeTo);
        }
    }
}
