using UnityEngine;

public class PsychoCameraCS : MonoBehaviour {

	public float xDist = 15f;
	public float yDist = 9f;
	float ratio = 1.6f;
	bool canFollow = true;

	Transform bird;
	public Vector3 myVector;
	float xClamp;
	float yClamp;
	Camera _cam;
	float _time;


	void Awake(){
		_cam = Camera.main;
		// Screen aspect ratio, for example 1920/1080 gives about 1.78.
		ratio = Mathf.Round(Screen.width) / Mathf.Round(Screen.height);
		yDist = Mathf.Max(yDist,_cam.orthographicSize);
		xDist = Mathf.Max( xDist, yDist*ratio);

		// The camera centre may move only as far as keeps the visible area inside xDist and yDist;
		// with xDist 15, size 5 and ratio 1.6, x is held within ±7.
		xClamp = xDist - _cam.orthographicSize*ratio;
		yClamp = yDist - _cam.orthographicSize;

		myVector = transform.position;
	}


	void Update(){
		//drag the camera
		if(Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				Vector2 deltaV = Input.GetTouch(0).deltaPosition;
				// Dragging moves the offset the opposite way, so the view follows the finger.
				myVector -= new Vector3( deltaV.x*3*Time.deltaTime, deltaV.y*3*Time.deltaTime,0);

			}
		}

		//zoom the camera
		if(Input.touchCount == 2){
			
			// Store both touches.
			Touch touchZero = Input.GetTouch (0);
			Touch touchOne = Input.GetTouch (1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			// ... change the orthographic size based on the change in distance between the touches.
			_cam.orthographicSize +=  deltaMagnitudeDiff*1.5f*Time.deltaTime;
			
			// Keep the orthographic size between 4 and 8.
			_cam.orthographicSize = Mathf.Clamp (_cam.orthographicSize, 4f,8f);
			// The limits are recomputed because a different zoom shows a different amount of the
			// level.
			xClamp = xDist - _cam.orthographicSize*ratio;
			yClamp = yDist - _cam.orthographicSize;

		}


	}


	void LateUpdate(){
		if(!bird){
			return;
		}
		_time += Time.deltaTime;
		if(canFollow){
			Vector3 myPos = bird.position + myVector;
			// _time keeps growing after Reset, so the Lerp factor reaches 1 within a second and
			// the camera then sits exactly on the target.
			transform.position = Vector3.Lerp(transform.position,myPos,_time);
		}

		Vector3 clampPos = transform.position;
		clampPos = new Vector3(	Mathf.Clamp( clampPos.x, -xClamp, xClamp),
							Mathf.Clamp( clampPos.y, -yClamp, yClamp),
							clampPos.z);
		
		transform.position = clampPos;

		//clamp it also for the vector
		myVector.x = Mathf.Clamp(myVector.x, -xDist, xDist);
		myVector.y = Mathf.Clamp(myVector.y, -yDist, yDist);
	}


	public void FreezeCamera(){
		canFollow = false;
	}

	public void FollowMe(){
		canFollow = true;
		// Keeping the current offset stops the camera from jumping when following resumes.
		myVector = transform.position - bird.position;
	}

	public void Reset(GameObject recBird){
		_time = 0f;
		bird = recBird.transform;
	}

}
