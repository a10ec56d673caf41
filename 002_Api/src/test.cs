using UnityEngine;

/// <summary>
/// Keyboard test helper: Space pushes the body and A cuts its speed by a quarter.
/// </summary>
public class test : MonoBehaviour {

	Rigidbody2D rigid;
	public float force;
	public Vector3 direction;
	public float downSpeed;

	// Use this for initialization
	void Start () {
		rigid = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){
			rigid.AddForce(direction*force);
		}

		if(Input.GetKeyDown(KeyCode.A)){
			rigid.velocity = rigid.velocity*0.75f;
		}

	}
}
