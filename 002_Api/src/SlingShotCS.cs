/*
 * Draws two strings from their fixed anchors to a grabber that follows the held bird and eases
 * back to rest after release.
 */
using UnityEngine;

public class SlingShotCS : MonoBehaviour {

	public Transform grabber;
	public LineRenderer[] _string;
	public bool activated;
	public Transform target;
	float radius;
	float _time;
	Vector3 grabberPos;

	void Start(){
		grabberPos = grabber.position;
		
		// Expects at least two LineRenderers.
		for(int i = 0; i < 2; i++){
			_string[i].SetPosition(0, _string[i].transform.position);
		}
	}

	void Update(){
		//draw the string

		for(int i = 0; i < 2; i++){
			_string[i].SetPosition(1, grabber.position);
		}


		if(activated && target){
			Vector3 direction = target.position - transform.position;
			Ray ray = new Ray(transform.position, direction);
			// Places the grabber radius units past the bird's centre, on the side away from the
			// slingshot.
			grabber.position = ray.GetPoint(direction.magnitude + radius);
		}
		else{
			_time += Time.deltaTime;
			// Deactivate resets _time, so the return starts from zero and reaches rest after about
			// one second.
			grabber.position = Vector3.Lerp(grabber.position, grabberPos, _time);
			
		}


	}


	public void Activate(GameObject go){
		target = go.transform;
		radius = target.GetComponent<CircleCollider2D>().radius + 0.25f;
		activated = true;
	}


	public void Deactivate(){
		activated = false;
		_time = 0f;
	}




}
