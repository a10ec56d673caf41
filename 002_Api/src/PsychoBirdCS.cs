/*
 * Controls one player bird from spawn to removal. It glides onto the slingshot, can be dragged
 * within a capped radius and released, then flies under physics while leaving a dotted trail.
 * Update drives all of this through flags set by touch input, the physics callbacks and the Throw
 * coroutine. Throw releases the slingshot, makes the camera follow and asks the controller for the
 * next bird. Eliminate or Bomb remove the bird, then either move the camera on or end the game
 * when lastBird is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class PsychoBirdCS : MonoBehaviour {

	/// <summary>
	/// Longest allowed pull from centerPos; while the bird overlaps a handle trigger it drops by
	/// handleDist, for example 2 - 1 = 1.
	/// </summary>
	public float maxDistance = 2f;
	public float handleDist = 1f;
	public float jumpForce = 150f;

	public bool lastBird;
	public GameObject dot;
	public GameObject splash;
	public GameObject smokePuff;
	public GameObject explosion;

	public AudioClip throwSound;
	public AudioClip hitSound;

	Vector3 centerPos;
	bool canHold;
	bool canMove;
	bool throwned;
	bool hit;
	bool checkVel;
	float _time;
	bool dead;
	bool animationBool = true;

	CircleCollider2D circle;
	GameObject firstDot;
	Rigidbody2D rigid;
	AudioSource _audio;
	GameControllerCS gameControllerCS;
	SlingShotCS slingShotCS;
	Vector3 lastPosition;

	float _animTime;
	float _disappearTime;


	/// <summary>
	/// Needs a SlingShotCS and a GameControllerCS in the scene; centerPos is both the glide target
	/// and the origin of every pull.
	/// </summary>
	void OnEnable(){
		rigid = GetComponent<Rigidbody2D>();
		_audio = GetComponent<AudioSource>();
		circle = GetComponent<CircleCollider2D>();
		gameControllerCS = FindObjectOfType(typeof(GameControllerCS)) as GameControllerCS;
		slingShotCS = FindObjectOfType(typeof(SlingShotCS)) as SlingShotCS;
		centerPos = slingShotCS.transform.position;
	}


	void Update(){

		if(!canHold){
			StartAnim();
		}

		//drawing the path
		if(throwned && !dead && !hit){
			float dist = Vector2.Distance(transform.position, lastPosition);
			// A dot is dropped each time the bird has moved more than 0.2 units since the last
			// one, and it is parented under firstDot so the whole trail goes when firstDot is
			// destroyed.
			if( dist > 0.2f){
				lastPosition = transform.position;
				GameObject newDot = Instantiate(dot, transform.position, Quaternion.identity);
				newDot.transform.parent = firstDot.transform;
			}
		}
		//once dead, keep fading the bird out
		if(dead){
			Eliminate();
		}

		//once grounded and slow enough, kill the bird
		if(!dead && checkVel && rigid.drag == 0.25f){
			if(rigid.velocity.magnitude <= 0.35f){
				Eliminate();
			}
		}


		// Two-finger touches are left to the camera's pinch zoom.
		if(Input.touchCount > 0 && Input.touchCount != 2){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				// A zero-direction raycast only tests which collider lies under the touch point.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position),Vector2.zero);
				if( hit && hit.transform.gameObject == this.gameObject){
					ClickDown();
				}
			}

			if(Input.GetTouch(0).phase == TouchPhase.Moved && canMove && !throwned){
				MovePlayer(Input.GetTouch(0).position);
			}

			if(Input.GetTouch(0).phase == TouchPhase.Ended && canMove && !throwned){
				StartCoroutine(Throw());
			}
		}

	}//update


	void OnTriggerEnter2D(Collider2D other){
		if(!dead && throwned && other.gameObject.tag == "Bomb"){
			Bomb(other.transform.position);
		}
	
		if(!dead && throwned && other.gameObject.tag == "Border"){
			animationBool = false;
			Eliminate();
		}

		//if bird hits the handle
		if(!dead && other.gameObject.tag == "Handle"){
			// OnTriggerExit2D adds handleDist back, so the cap returns to its value once the bird
			// leaves.
			maxDistance -= handleDist;
		}
		//glue slows the bird down
		else if(other.gameObject.name == "Glue"){
			// Glue is matched by object name, not tag; the bird keeps 30 percent of its speed.
			rigid.velocity = rigid.velocity*0.3f;
		}
		//if the thrown bird hits any other collider, stop drawing the path
		else if(throwned && other.gameObject.tag!="ReverseZone"){
			hit = true;
			_audio.Stop ();
		}

		if(throwned && other.gameObject.tag == "Bird"){
			other.gameObject.GetComponent<EnemyBirdCS>().KillBird();
			GameObject smokePuffClone = Instantiate(smokePuff, (transform.position + other.transform.position)/2, Quaternion.identity);
			Destroy(smokePuffClone,0.3f);
		}
	}


	void OnTriggerExit2D(Collider2D other){
		//if bird exits the handle arc
		if(!dead && other.gameObject.tag == "Handle"){
			maxDistance += handleDist;
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if(throwned){
			hit = true;
		}
		//if it hits the ground, slow it down
		if( !dead && other.gameObject.tag == "Ground"){
			rigid.drag = 0.25f;//stop the super velocity
			_audio.Stop();
			_audio.PlayOneShot(hitSound);
		}
	}


	void ClickDown(){
		if(canHold && !throwned){
			circle.isTrigger = false;
			// Undoes the fourfold radius from StartAnim, which made the waiting bird easier to
			// touch.
			circle.radius /= 4f;
			canMove = true;
			//show the lines on the slingshot
			slingShotCS.Activate(this.gameObject);
			//freeze the camera
			Camera.main.GetComponent<PsychoCameraCS>().FreezeCamera();
		}
	}


	void StartAnim(){
		_time += Time.deltaTime;
		//wait for the slingshot to initialize
		if(_time >= 0.5f){
			_animTime += Time.deltaTime;
			//start the animation
			transform.position = Vector2.Lerp(transform.position,centerPos,_animTime);
			if(_animTime >= 0.5f){
				canHold = true;
				circle.radius *= 4f;
			}
		}
	}


	void MovePlayer(Vector2 touchPos){
		// The touch is turned into viewport fractions and projected 10 units in front of the
		// camera.
		Vector3 pos = Camera.main.ViewportToWorldPoint(new Vector3(touchPos.x/Screen.width, touchPos.y/Screen.height, 10));
		Vector3 direction = pos - centerPos;
		float distance = Vector3.Distance(centerPos, pos);
		Ray ray = new Ray(centerPos, direction);
		// Clamps along the pull line: a touch 3 units from centerPos with maxDistance 2 puts the
		// bird 2 units out in the same direction.
		transform.position = ray.GetPoint(Mathf.Min(distance, maxDistance));
		//flip the bird
		GetComponent<SpriteRenderer>().flipX = (direction.x > 0);
	}



	IEnumerator Throw(){
		throwned = true;
		// Points from the bird back to the slingshot, so the force scales with pull length: a
		// 2-unit pull with jumpForce 150 gives 300.
		Vector3 dir = centerPos - transform.position;
		//play the stuff
		rigid.isKinematic = false;
		// Clearing velocity leaves the launch force as the only thing setting the flight.
		rigid.velocity = Vector2.zero;
		rigid.AddForce(dir*jumpForce);
		_audio.PlayOneShot(throwSound);
		_audio.Play();
		firstDot = Instantiate(dot, transform.position, Quaternion.identity);
		//take back the slingshot
		slingShotCS.Deactivate();
		Camera.main.GetComponent<PsychoCameraCS>().FollowMe();
		//decrease bird number
		gameControllerCS.birdNum--;
		if(!lastBird){
			gameControllerCS.NextBird();
		}
		// The delay keeps the slow-speed check in Update from removing the bird before its flight
		// has begun.
		yield return new WaitForSeconds(2f);
		checkVel = true;
	}



	/// <summary>
	/// Called every frame once dead; the alpha reaches 0.5 by the time _disappearTime passes 0.5, and
	/// then the bird is destroyed.
	/// </summary>
	void Eliminate(){
		// Once dead is set, Update keeps calling this every frame until the object is destroyed.
		dead = true;
		_disappearTime += Time.deltaTime;
		//fade away
		if(animationBool){
			Color c = GetComponent<SpriteRenderer>().color;
			c.a = Mathf.Lerp(1f,0f,_disappearTime);
			GetComponent<SpriteRenderer>().color = c;	
		}
		//destroy the object
		if(_disappearTime > 0.5){
			// The trail lingers 3 seconds; a border exit clears animationBool, which skips both
			// the fade and the splash.
			Destroy(firstDot,3f);
			if(animationBool){
				GameObject splashClone = Instantiate(splash, transform.position - Vector3.up*circle.radius, Quaternion.identity);
				Destroy(splashClone,0.4f);
			}
			if(!lastBird){
				gameControllerCS.ChangeCameraTarget();
			}
			else{
				gameControllerCS.GameOver();
			}
			Destroy(gameObject);
		}
	}


	/// <summary>
	/// Removes the bird at once, without fade or splash.
	/// </summary>
	public void Bomb(Vector3 bombPosition){
		//creates a bombpuff
		GameObject bombPuff = Instantiate(explosion, (transform.position + bombPosition)/2, Quaternion.identity);
		Destroy(bombPuff, 1f);

		if(!lastBird){
			gameControllerCS.ChangeCameraTarget();
		}
		else{
			gameControllerCS.GameOver();
		}
		Destroy(gameObject);
	
	}

}
