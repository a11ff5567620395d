/*
 * Turns touch input into a new camera home position orbiting the focus point.
 * InitializeCameraController builds the pixel rectangle where touches count, starting right of a
 * StickView camera if one exists. GetTargetPosition rotates the current home direction by
 * one-finger drags, changes the orbit distance by two-finger pinches, clamps it to the focus
 * point's range and returns direction times distance, or Vector3.down when nothing should change.
 */
using UnityEngine;

[RequireComponent (typeof (ChaseCam))]
public class TouchOrbit : CameraController {
    public float distance = 10.0f;
    public float xSpeed = 1.0f;
    public float ySpeed = 1.0f;
    public float pinchSpeed = 2.0f;
    public float leftMargin = 0.1f;
    public float rightMargin = 0.1f;
    public float topMargin = 0.2f;
    public float bottomMargin = 0.2f;

    private float dx;
    private float dy;
    private float lastDist;
    private float curDist;
    private Rect touchArea;
    private bool touchStartedInside = false;

    protected override void InitializeCameraController()
    {
        GameObject stickView = GameObject.Find ("StickView");
        float areaLeftMargin, areaBottomMargin;
        if (stickView) {
            Camera stickViewCamera = stickView.GetComponent<Camera> ();
            // A stick view viewport at x 0 with width 300 puts the area's left edge at 300 px.
            areaLeftMargin = stickViewCamera.pixelRect.x + stickViewCamera.pixelRect.width;
        } else {
            areaLeftMargin = Screen.width * leftMargin;
        }
         
        // The bottom edge of the touch area. For example, on a 1000 px tall screen with
        // bottomMargin 0.2 it is 200 px.
        areaBottomMargin = Screen.height * bottomMargin;
        // On a 2000 by 1000 screen with the left margin 0.1 and default right, top and bottom
        // margins, the rectangle is x 200, y 200, width 1600, height 600.
        float areaWidth = Screen.width * (1-rightMargin) - areaLeftMargin;
        float areaHeight = Screen.height * (1-topMargin) - areaBottomMargin;
        touchArea = new Rect (areaLeftMargin, areaBottomMargin, areaWidth, areaHeight);
    }

    public override Vector3 GetTargetPosition() {
        if ((chaseCam.focusPoint == null) || !chaseCam.focusPoint.canOrbit) {
            return Vector3.down; //Useless vector, meaning no need for camera change
        }
    
        dx = 0;
        dy = 0;

        //X increases toward the right and Y toward the top
        if (Input.touchCount >= 1) {
            if (Input.GetTouch(0).position.x < touchArea.x ||
                Input.GetTouch(0).position.y < touchArea.y ||
                Input.GetTouch(0).position.x > touchArea.x+touchArea.width ||
                Input.GetTouch(0).position.y > touchArea.y+touchArea.height) {
                return Vector3.down; //Useless vector, meaning no need for camera change
            }
            
            // Set only when touch 0 begins inside the area and cleared when it ends there, so
            // drags that began outside are skipped.
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                touchStartedInside = true;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                touchStartedInside = false;
            }
            if (!touchStartedInside) {
                return Vector3.down; //Useless vector, meaning no need for camera change
            }
        }
        
        if (Input.touchCount == 1) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                Touch t = Input.GetTouch(0);
                // Drags become yaw dx and pitch dy in degrees; at speed 1 a 50 px move gives 1
                // degree, and dragging up gives negative pitch.
                dx = t.deltaPosition.x * xSpeed * 0.02f;
                dy = -t.deltaPosition.y * ySpeed * 0.02f;
            }
        }
        
        if (Input.touchCount > 1) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || 
                Input.GetTouch(1).phase == TouchPhase.Moved) {
                Touch t1 = Input.GetTouch(0);
                Touch t2 = Input.GetTouch(1);
                
                curDist = Vector2.Distance(t1.position, t2.position);
                
                // A shrinking finger spread moves the camera out, a growing one moves it in; the
                // step is the gap between the two finger deltas times pinchSpeed/10, so 20 px at
                // pinchSpeed 2 is 4 units. lastDist starts at 0, so the first pinch frame counts
                // as growing.
                if(curDist < lastDist) {
                    distance += Vector2.Distance(t1.deltaPosition, t2.deltaPosition) * pinchSpeed/10;
                }
                else {
                    distance -= Vector2.Distance(t1.deltaPosition, t2.deltaPosition) * pinchSpeed/10;
                }
                lastDist = curDist;
            }
        }
        
        if (distance <= chaseCam.focusPoint.minCamDistance) {
            distance = chaseCam.focusPoint.minCamDistance;
        }
        if (distance >= chaseCam.focusPoint.maxCamDistance) {
            distance = chaseCam.focusPoint.maxCamDistance;
        }

        // Pitch is about x and yaw about y; the home offset keeps only its direction, rescaled to
        // distance.
        Quaternion rotation = Quaternion.Euler (dy, dx, 0);
        return (rotation * chaseCam.CamHomePosition.normalized * distance);
    }
}
