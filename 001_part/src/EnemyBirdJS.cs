/*
 * Drives one enemy bird: it flies left on a sine path until KillBird hands it to physics, then it
 * fades out and is destroyed after landing. Touching an EnemyTarget trigger ends the game through
 * GameControllerJS.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class EnemyBirdJS : MonoBehaviour
{
    public float speed = 0.5f;
    public float upDownRate = 2f;
    public float upDownPos = 1f;
    private Vector3 startPos;
    private bool fall;
    private bool dead;
    private float disappearTime;

    public virtual void Start()
    {
        // The sine path is offset from this starting height, so the bird bobs around where it was
        // placed.
        startPos = transform.position;
    }

    public virtual void Update()
    {
        if (!fall && !dead)
        {
            Vector3 position = transform.position;
            position.x -= speed * Time.deltaTime;
            transform.position = position;
            Vector3 newPosition = transform.position;
            // Height follows x, not time: with upDownRate 2 and upDownPos 1, at x = π/4 the sine
            // is 1 and the bird sits one unit above its start.
            newPosition.y = startPos.y + Mathf.Sin(transform.position.x * upDownRate) * upDownPos;
            transform.position = newPosition;
        }

        if (dead)
        {
            Disappear();
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "EnemyTarget")
        {
            ((GameControllerJS)FindObjectOfType(typeof(GameControllerJS))).GameOver();
        }
    }

    public virtual void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            dead = true;
        }
    }

    public virtual void KillBird()
    {
        // Gravity takes over and fall stops the scripted flight; the now-solid collider lets it
        // land on Ground, which sets dead.
        GetComponent<Rigidbody2D>().isKinematic = GetComponent<Animator>().enabled = false;
        GetComponent<SpriteRenderer>().flipY = fall = true;
        GetComponent<CircleCollider2D>().isTrigger = false;
        GetComponent<AudioSource>().Play();
        ((GameControllerJS)FindObjectOfType(typeof(GameControllerJS))).BirdCountUpdate();
    }

    public virtual void Disappear()
    {
        disappearTime += Time.deltaTime;
        Color color = GetComponent<SpriteRenderer>().color;
        // Lerp clamps its factor, so alpha drops from 1 to 0 over one second of accumulated frame
        // time.
        color.a = Mathf.Lerp(1f, 0f, disappearTime);
        GetComponent<SpriteRenderer>().color = color;
        if (disappearTime > 1f)
        {
            Destroy(gameObject);
        }
    }
}
