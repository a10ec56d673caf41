/*
 * An enemy bird flies sideways along a sine path until it lands on the "EnemyTarget" trigger,
 * which ends the game through the shared GameControllerCS. A "ReverseZone" trigger turns it back
 * one time only. When KillBird is called it becomes a falling physics body and reports the kill to
 * the controller. On touching "Ground" it fades out, spawns a splash and destroys itself.
 */
using UnityEngine;

public class EnemyBirdCS : MonoBehaviour {
	public GameObject splash;
	public float speed = 0.5f;
	public float upDownRate = 2.0f;//Sin값이 주기 
	public float upDownPos = 1.0f;//위 아래로 이동할 길이(위치)
	private Vector3 startPos;
	private bool fall, dead;
	private bool reversed;
	private GameControllerCS gameControllerCS;
	private SpriteRenderer _sprite;
	private float disappearTime = 0;
	
	void Start()
	{
		startPos = transform.position;
		gameControllerCS = FindObjectOfType(typeof(GameControllerCS)) as GameControllerCS;
		_sprite = GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		// Movement stops once the bird is falling or dead, so physics alone moves it after
		// KillBird.
		if (!fall && !dead) 
		{
			Vector3 newPos = transform.position;
			newPos.x += speed * Time.deltaTime;
			// Height depends on x, not on time. With the defaults (rate 2, amplitude 1) y swings
			// ±1 around the start height over each ~3.14 units of x.
			newPos.y = startPos.y + Mathf.Sin (transform.position.x * upDownRate) * upDownPos;

			transform.position = newPos;
		}

		if(dead)
			Disappear();
	}

	void OnTriggerEnter2D(Collider2D other)
	{ 
		// The fall check means a bird that is already dropping cannot end the game.
		if(other.gameObject.tag == "EnemyTarget" && !fall)
		{
			gameControllerCS.GameOver();// 적비둘기 목표와 충돌할시 
		}		
		
		// The reversed flag limits this to a single turn, even if the bird enters the zone again.
		if (!reversed && other.gameObject.tag == "ReverseZone" && !fall)
		{
            speed *= -1.0f;//반복운동
            reversed = true;
			_sprite.flipX = !_sprite.flipX;
		}
	}

    //지면 충돌으로 죽을 시
    void OnCollisionEnter2D (Collision2D other)
	{
		if (other.gameObject.tag == "Ground")
		{
			GetComponent<Rigidbody2D>().mass = 20;
			dead = true;
        }
    }

    /// <summary>
    /// Stay also catches ground contact that continues, and the dead check keeps the mass change
    /// and flag from repeating each frame.
    /// </summary>
    void OnCollisionStay2D(Collision2D other)
    {
        if (dead) return;
        if (other.gameObject.tag == "Ground" && !dead) {
            GetComponent<Rigidbody2D>().mass = 20;
            dead = true;
        }
    }

	public void KillBird()
    {
		Rigidbody2D body = GetComponent<Rigidbody2D>();

		GetComponent<Animator>().enabled = false;

		// Turning off kinematic and trigger mode hands the bird to gravity and solid collisions,
		// so it can drop onto the ground.
		body.isKinematic = false;
		GetComponent<CircleCollider2D>().isTrigger = false;
		_sprite.flipY = fall = true;

		gameControllerCS.BirdCountUpdate();
	}

	void Disappear()
	{
		disappearTime += Time.deltaTime;

		Color newColor = GetComponent<SpriteRenderer>().color;
		// Mathf.Lerp clamps its factor, and removal happens just after 0.5 s, so alpha only falls
		// to about 0.5 before the object is destroyed.
		newColor.a = Mathf.Lerp(1, 0, disappearTime);

		GetComponent<SpriteRenderer>().color = newColor;

		if (disappearTime > 0.5f)
        {
			// Drops the splash by the collider radius so it appears at the bird's lower edge.
			Vector3 spawnPos = transform.position - Vector3.up * GetComponent<CircleCollider2D>().radius;
            
			GameObject splashClone = Instantiate(splash, spawnPos, Quaternion.identity);
            Destroy(splashClone, 0.4f);
			Destroy (gameObject);
		}
	}
}
