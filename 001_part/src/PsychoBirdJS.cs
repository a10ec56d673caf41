/*
 * Controls one player bird from pickup to removal. Once enabled it slides onto the slingshot, and
 * touch input then grabs it, drags it within maxDistance of the sling centre and throws it with
 * force proportional to the pull. In flight it leaves a dot trail and kills enemy birds it
 * touches. After it lands and slows, or on a Border trigger, Eliminate asks GameControllerJS for
 * the next bird, fades this one out and, for the last bird, reports game over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class PsychoBirdJS : MonoBehaviour
{
    public float maxDistance = 1f;
    public float handleDist = 0.5f;
    public float jumpForce = 100f;
    public bool lastBird;
    public GameObject dot;
    public AudioClip throwSound;
    public AudioClip hitSound;
    private Transform slingShot;
    private Vector3 centerPos;
    private bool canHold;
    private bool canMove;
    private bool throwned;
    private bool hit;
    private bool checkVel;
    private float _time;
    private bool dead;
    private CircleCollider2D circle;
    private GameObject firstDot;
    private Rigidbody2D rigid;
    private Vector3 lastPosition;
    private float _disappearTime;

    public virtual void OnEnable()
    {
        rigid = GetComponent<Rigidbody2D>();
        slingShot = ((SlingShotJS)FindObjectOfType(typeof(SlingShotJS))).transform;
        centerPos = slingShot.position;
        transform.parent = null;
        circle = GetComponent<CircleCollider2D>();
        // The collider is made four times larger, which gives the raycast in Update a bigger tap
        // target; ClickDown divides it back when the bird is grabbed.
        circle.radius = circle.radius * 4f;
    }

    public virtual void Update()
    {
        if (!canHold)
        {
            // Runs every frame until canHold is set, so the bird cannot be grabbed before it
            // reaches the sling.
            StartAnim();
        }

        if (throwned && !dead && !hit)
        {
            float dist = Vector2.Distance(transform.position, lastPosition);
            if (dist > 0.2f)
            {
                lastPosition = transform.position;
                GameObject newDot = Instantiate(dot, transform.position, Quaternion.identity);
                // A dot is dropped for every 0.2 units travelled and parented under firstDot, so
                // destroying firstDot removes the whole trail.
                newDot.transform.parent = firstDot.transform;
            }
        }

        if (dead)
        {
            Eliminate();
        }

        // Drag 0.25 is set only on touching Ground, so this ends a bird that has landed and nearly
        // stopped, checked only from 2 s after the throw.
        if (!dead && checkVel && rigid.drag == 0.25f && rigid.velocity.magnitude <= 0.35f)
        {
            Eliminate();
        }

        // Two-finger touches are ignored; only touch 0 drives grab, drag and release.
        if (Input.touchCount > 0 && Input.touchCount != 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                RaycastHit2D raycastHit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position), Vector2.zero);
                if (raycastHit2D && raycastHit2D.transform.gameObject == gameObject)
                {
                    ClickDown();
                }
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved && canMove && !throwned)
            {
                MovePlayer(Input.GetTouch(0).position);
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended && canMove && !throwned)
            {
                StartCoroutine(Throw());
            }
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (!dead && other.gameObject.tag == "Border")
        {
            Eliminate();
        }

        if (!dead && other.gameObject.tag == "Handle")
        {
            // While the bird is inside a Handle trigger the allowed pull shrinks by handleDist,
            // and OnTriggerExit2D restores it.
            maxDistance -= handleDist;
        }
        else
        {
            if (throwned)
            {
                // Any other trigger after the throw counts as a hit and stops the trail.
                hit = true;
            }
        }

        if (throwned && other.gameObject.tag == "Bird")
        {
            other.gameObject.GetComponent<EnemyBirdJS>().KillBird();
        }
    }

    public virtual void OnTriggerExit2D(Collider2D other)
    {
        if (!dead && other.gameObject.tag == "Handle")
        {
            maxDistance += handleDist;
        }
    }

    public virtual void OnCollisionEnter2D(Collision2D other)
    {
        if (throwned)
        {
            hit = true;
        }

        if (!dead && other.gameObject.tag == "Ground")
        {
            // This drag value is also the landed marker tested in Update.
            rigid.drag = 0.25f;
            GetComponent<AudioSource>().PlayOneShot(hitSound);
        }
    }

    public virtual void ClickDown()
    {
        if (canHold && !throwned)
        {
            circle.isTrigger = false;
            circle.radius = circle.radius / 4f;
            canMove = true;
            slingShot.GetComponent<SlingShotJS>().Activate(gameObject);
            Camera.main.GetComponent<PsychoCameraJS>().FreezeCamera();
        }
    }

    public virtual void StartAnim()
    {
        _time += Time.deltaTime;
        // Lerp clamps its factor, so from _time = 1 the bird sits exactly on centerPos; the
        // Vector2 result also sets z to 0.
        if (_time >= 1f)
        {
            canHold = true;
        }

        transform.position = Vector2.Lerp(transform.position, centerPos, _time);
    }

    public virtual void MovePlayer(Vector2 touchPos)
    {
        // The touch becomes a viewport point, projected 10 units in front of the camera.
        Vector3 worldPos = Camera.main.ViewportToWorldPoint(new Vector3(touchPos.x / Screen.width, touchPos.y / Screen.height, 10f));
        Vector3 direction = worldPos - centerPos;
        float touchDist = Vector3.Distance(centerPos, worldPos);
        Ray ray = new Ray(centerPos, direction);
        // The pull is capped: with maxDistance 1 and a touch 3 units away, the bird sits 1 unit
        // from centerPos on that line.
        transform.position = ray.GetPoint(Mathf.Min(touchDist, maxDistance));
        GetComponent<SpriteRenderer>().flipX = direction.x > 0f;
    }

    public virtual IEnumerator Throw()
    {
        throwned = true;
        // The direction points back through the sling, so pulling 1 unit left with jumpForce 100
        // applies a force of (100, 0).
        Vector3 dir = centerPos - transform.position;
        rigid.isKinematic = false;
        rigid.velocity = Vector2.zero;
        rigid.AddForce(dir * jumpForce);
        GetComponent<AudioSource>().PlayOneShot(throwSound);
        firstDot = Instantiate(dot, transform.position, Quaternion.identity);
        slingShot.GetComponent<SlingShotJS>().Deactivate();
        Camera.main.GetComponent<PsychoCameraJS>().FollowMe();
        ((GameControllerJS)FindObjectOfType(typeof(GameControllerJS))).birdNum--;
        // The birdNum decrement above lowers the star score; checkVel waits 2 s so the stop test
        // in Update cannot end the bird at launch.
        yield return new WaitForSeconds(2f);
        checkVel = true;
    }

    public virtual void Eliminate()
    {
        // Only the first call hands over to the next bird; dead then makes later frames only
        // continue the fade.
        if (!dead && !lastBird)
        {
            ((GameControllerJS)FindObjectOfType(typeof(GameControllerJS))).NextBird();
        }
        dead = true;
        _disappearTime += Time.deltaTime;
        Color color = GetComponent<SpriteRenderer>().color;
        color.a = Mathf.Lerp(1f, 0f, _disappearTime);
        GetComponent<SpriteRenderer>().color = color;
        // After about a second of accumulated frames the bird is removed; a last bird reports
        // GameOver, which GameControllerJS ignores if the level was already won.
        if (_disappearTime > 1f)
        {
            if (lastBird)
            {
                ((GameControllerJS)FindObjectOfType(typeof(GameControllerJS))).GameOver();
            }
            // The trail stays for 3 s after the bird is gone.
            Destroy(firstDot, 3f);
            Destroy(gameObject);
        }
    }
}
