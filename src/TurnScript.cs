/*
 * Rotates this object about Z as the user drags around target on screen. Update first reduces the
 * input to a pointer position and two flags: clickDown while the first touch or the left mouse
 * button is held, and clickStart on the frame the hold begins. While held, it measures the
 * pointer's angle around target's screen position, using the camera NGUI finds for target's layer.
 * When a drag starts, it stores the current rotation and that angle; on each later frame it
 * applies the change in angle on top of the stored rotation.
 */
using UnityEngine;

public class TurnScript : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Rotation at the start of the current drag. Each frame's turn is applied relative to it
    /// rather than added up frame by frame.
    /// </summary>
    private Quaternion originalRotation;

    private bool clickDown = false;
    private bool clickStart = false;
    private Vector3 clickPos = Vector2.zero;

    private Vector3 screenPos;
    private Vector3 vector;

    private float startAngle;
    private float angle;

    public void Start()
    {
        // Get the original rotation
        originalRotation = transform.rotation;

        clickDown = false;
        clickStart = false;
        clickPos = Vector2.zero;
    }

    public void Update()
    {
        // Android reads the first touch; every other platform reads the left mouse button.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                Touch t = Input.GetTouch(0);
                clickDown = true;
                clickPos = t.position;
                if (t.phase == TouchPhase.Began)
                {
                    clickStart = true;
                }
                else
                {
                    clickStart = false;
                }
            }
            else
            {
                clickDown = false;
                clickStart = false;
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                // clickStart is true only on the first held frame, because clickDown was still
                // false from the previous frame.
                if (!clickDown)
                {
                    clickStart = true;
                }
                else
                {
                    clickStart = false;
                }
                clickDown = true;

                clickPos = Input.mousePosition;
            }
            else
            {
                clickDown = false;
                clickStart = false;
            }
        }


        if (clickDown)
        {
            Camera UIcamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
            screenPos = UIcamera.WorldToScreenPoint(target.position);

            // Only the x and y of this offset feed Atan2, so the depth carried in screenPos.z does
            // not matter.
            vector = clickPos - screenPos;
            if (clickStart)
            {
                originalRotation = this.transform.rotation;
                startAngle = Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
            }
            angle = Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
            // The change in pointer angle becomes a turn about this object's forward axis. For
            // example, dragging from 0 to 90 degrees around target gives a turn of 90.
            Quaternion targetRotation = Quaternion.AngleAxis(angle - startAngle, this.transform.forward);
            targetRotation.y = 0;
            // The rotation is rebuilt from its Z Euler angle alone, so only a spin about Z is
            // combined with the stored rotation.
            targetRotation.eulerAngles = new Vector3(0, 0, targetRotation.eulerAngles.z);
            transform.rotation = originalRotation * targetRotation;
        }
    }
}
