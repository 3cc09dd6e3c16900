/*
 * Keeps the camera following the character without changing its height or angle. Each frame
 * Utils.getPointOnLine_vp gets the camera's forward direction, the character position and the
 * current y. Its result becomes the new position, optionally clamped on x and z to the stage
 * bounds.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour
{
    /// <summary>
    /// Inspector bounds for the camera's x and z; each axis is clamped only when its flag is set.
    /// </summary>
    [System.Serializable]
    public class MoveLimit
    {
        public bool limitX;
        public bool limitZ;

        public float xMin;
        public float xMax;
        public float zMin;
        public float zMax;
    }

    /// <summary>
    /// Height bounds, kept in data only; Update passes the current height through unchanged.
    /// </summary>
    [System.Serializable]
    public class ZoomLimit
    {
        public bool limitY;

        public float yMin;
        public float yMax;
    }

    public MoveLimit moveLimit;

    public ZoomLimit zoomLimit;

    private void Start()
    {
    }

    private void Update()
    {
        Camera cam = GetComponent<Camera>();
        Character ch = MainSceneController.current.character;
        Vector3 oldPos = cam.transform.position;
        // Passing the old y keeps the height fixed, so only x and z follow the character.
        Vector3 newPos = Utils.getPointOnLine_vp(cam.transform.forward, ch.transform.position, oldPos.y);
        if (moveLimit.limitX)
        {
            newPos.x = Mathf.Clamp(newPos.x, moveLimit.xMin, moveLimit.xMax);
        }
        if (moveLimit.limitZ)
        {
            newPos.z = Mathf.Clamp(newPos.z, moveLimit.zMin, moveLimit.zMax);
        }
        cam.transform.position = newPos;
    }
}
