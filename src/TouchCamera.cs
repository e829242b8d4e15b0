/*
 * Pans, zooms and rotates an orthographic camera from touches. One finger pans. Two fingers pan by
 * their midpoint, pinch to zoom and twist to roll the view. Finger positions from the previous
 * frame are kept as nullables: null means no baseline yet, so the first frame of each gesture only
 * records positions.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour
{
    Vector2 oldTouchVector;
    float oldTouchDistance;
    /// <summary>
    /// A non-null second entry means the last frame was a two-finger gesture.
    /// </summary>
    Vector2?[] oldTouchPositions = { null, null };

    void Update()
    {
        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
        }
        else
        {
            if (Input.touchCount == 1) // Pan
            {
                // Going from two fingers back to one resets the baseline, which keeps the view
                // from jumping.
                if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
                {
                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = null;
                }
                else
                {
                    Vector2 newTouchPosition = Input.GetTouch(0).position;

                    // One pixel equals orthographicSize * 2 / pixelHeight world units: with size 5
                    // and height 1000, a 100 px drag moves 1 unit. The camera moves against the
                    // finger so the scene follows it.
                    transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * camera.orthographicSize / camera.pixelHeight * 2f));

                    oldTouchPositions[0] = newTouchPosition;
                }
            }
            else // Zoom & rotate
            {
                // The first frame with two or more touches records a baseline; any touches beyond
                // the second are ignored.
                if (oldTouchPositions[1] == null)
                {
                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = Input.GetTouch(1).position;
                    oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                    oldTouchDistance = oldTouchVector.magnitude;
                }
                else
                {
                    Vector2 screen = new Vector2(camera.pixelWidth, camera.pixelHeight);

                    Vector2[] newTouchPositions = {
                        Input.GetTouch(0).position,
                        Input.GetTouch(1).position
                    };
                    Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                    float newTouchDistance = newTouchVector.magnitude;

                    // This step and the one after zoom about the fingers. The first adds the old
                    // midpoint's offset from the screen centre in world units. The second
                    // subtracts the new midpoint's offset at the new size, so the world point
                    // under the fingers stays under them.
                    transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] + oldTouchPositions[1] - screen) * camera.orthographicSize / screen.y));
                    // Cross product over both lengths gives the sine of the signed angle between
                    // the old and new finger vectors; the clamp keeps rounding inside Asin's
                    // domain, and the result is turned into degrees.
                    transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1f, 1f)) / Mathf.PI * 180));
                    // Spreading the fingers from 200 to 400 px halves orthographicSize, which
                    // doubles the zoom.
                    camera.orthographicSize *= oldTouchDistance / newTouchDistance;
                    transform.position -= transform.TransformDirection((Vector3)((newTouchPositions[0] + newTouchPositions[1] - screen) * camera.orthographicSize / screen.y));

                    oldTouchPositions[0] = newTouchPositions[0];
                    oldTouchPositions[1] = newTouchPositions[1];
                    oldTouchVector = newTouchVector;
                    oldTouchDistance = newTouchDistance;
                }
            }
        }
    }
}
