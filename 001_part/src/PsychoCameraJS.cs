using System;

using UnityEngine;

[Serializable()]
public class PsychoCameraJS : MonoBehaviour
{
    /* PsychoCamera CLAMP VARIABLES BELOW */
    public float xDist = 15;
    public float yDist = 9;
    private Transform bird;
    private bool canMove = true;
    private bool canFollow = true;
    private float xClamp;
    private float yClamp;
    private float ratio = 1.6f;
    private Camera _cam;
    private float zoomSpeed = 0.7f;
    private float moveSpeed = 3.0f;

    private float _time;
    public Vector3 myVector;

    public void Start()
    {
        _cam = Camera.main;
        // Aspect ratio width over height turns the vertical orthographic half-size into a
        // horizontal half-width, e.g. 1920/1080 gives about 1.78.
        ratio = Mathf.Round(Screen.width) / Mathf.Round(Screen.height);
        // Camera centre may move at most xDist minus its half-width, so the view edge stays at
        // xDist; with size 5 and ratio 1.6 that is 15 - 8 = 7.
        xClamp = xDist - _cam.orthographicSize * ratio;
        yClamp = yDist - _cam.orthographicSize;
        myVector = transform.position;
    }


    public void Update()
    {
        //just in case player wants our of view area
        if (Input.touchCount == 1)
        {
            // Dragging moves the offset opposite to the finger, so the scene appears to follow the
            // finger.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                myVector -= new Vector3(touchDeltaPosition.x * moveSpeed * Time.deltaTime, touchDeltaPosition.y * moveSpeed * Time.deltaTime, 0);
            }
        }

        //zooming
        if (Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers move closer, which grows the orthographic size and zooms
            // out.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            _cam.orthographicSize += deltaMagnitudeDiff * zoomSpeed * Time.deltaTime;
            // Size is kept between 4 and 8, so with yDist 9 the vertical clamp stays positive.
            _cam.orthographicSize = Mathf.Clamp(_cam.orthographicSize, 4, 8);

            // Clamps are rebuilt after each zoom because the visible half-width and half-height
            // change with the size.
            xClamp = xDist - _cam.orthographicSize * ratio;
            yClamp = yDist - _cam.orthographicSize;
        }
    }


    public void LateUpdate()
    {
        if (!bird) return;//until we load a bird we don't need to do this script
        // The lerp factor grows with time since Reset, so the camera eases in at first and locks
        // onto the target once it passes 1.
        _time += Time.deltaTime;
        //if canFollow = false original pos is always center of camera and invecntory bar is always vissible WhereAs if canFollow == true we can change cam pos for extra feature
        if (canFollow == true)
        {
            Vector3 position = bird.position + myVector;
            this.transform.position = Vector3.Lerp(this.transform.position, position, _time);
        }

        //just a function to clamp pos values of camera so shit doesn't go out of view
        Vector3 temp = this.transform.position;
        temp.x = Mathf.Clamp(temp.x, -xClamp, xClamp);
        transform.position = temp;

        Vector3 temp2 = transform.position;
        temp2.y = Mathf.Clamp(temp2.y, -yClamp, yClamp);
        transform.position = temp2;

        //make sure camera stays inside area plus makes sure camera stays centered on the player not the center of the area
        myVector.x = Mathf.Clamp(myVector.x, -xDist, xDist);
        myVector.y = Mathf.Clamp(myVector.y, -yDist, yDist);
    }

    public void FreezeCamera()
    {
        canMove = false;
        canFollow = false;
    }

    public void FollowMe()
    {
        canFollow = true;
        // Keeps the camera where it is by turning its current position into an offset from the
        // bird; needs a bird set by Reset first.
        myVector = transform.position - bird.position;
    }

    public void Reset(GameObject recBird)
    {
        _time = 0;
        bird = recBird.transform;
        canMove = true;
    }



}
