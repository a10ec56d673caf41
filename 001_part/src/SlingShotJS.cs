using System;

using UnityEngine;

[Serializable()]
public class SlingShotJS : MonoBehaviour
{
    public Transform grabber;
    //This array of type LineRenderer is used for our String GFX, he draw's the line from one point to another
    public LineRenderer[] @string;
    //Am I ready to shoot ? ... BOOM ! :P
    public bool activated;
    //When the bird bind to the slingshot we set the target
    public Transform target;
    //the radius of the target
    private float radius;
    //f to s (frame-time to second
    private float _time;
    //stores the position of the grabber for lerping :D
    private Vector3 grabberPos;

    public void Start()
    {
        //grabber is the slingies conatenate point, it "grabs" the bird and then we can throw em BIRDS ! :D
        grabberPos = grabber.position;
        for (int i = 0; i < 2; i++)
            //the first argument of the SetPosition method, the Index, says the first point (0) and the second point (1)
            @string[i].SetPosition(0, @string[i].transform.position);
    }

    public void Update()
    {
        //again we repeat, only this time we also draw a line from the slingshot to our grabber... so the string is seen tangling and untaggling
        for (int i = 0; i < 2; i++)
            @string[i].SetPosition(1, grabber.position);

        if (activated && target)
        {
            //we create a neww Vector2 from the pos of the slingshot (transform.position) to the pos of the target (target.position)
            Vector2 delta = target.position - transform.position;
            //cast a ray from slingshot's position to the delta we calculated above (that's the target choosed by the player)
            Ray ray = new Ray(transform.position, delta);
            //now that the player's activated the slingshot the grabber has to follow the target so we first set the grabber's transform.position ... 
            //then i take my target's (bird in this case) radius and add it's own lenght aka magnitude with the distance between the slingshot and the bird.. this way the grabber sits behind the bird
            grabber.position = ray.GetPoint(delta.magnitude + radius);
        }

        else
        {
            // Lerp factor grows from zero after Deactivate, so the spring back starts slow and
            // reaches home once it passes 1.
            _time += Time.deltaTime;
            //now we lerp the position back to the grabbers "home" position
            grabber.position = Vector3.Lerp(grabber.position, grabberPos, _time);
        }
    }

    public void Activate(GameObject go)
    {
        //now that we activated the slingshot the target is the bird
        target = go.transform;
        //and we get it's radius, using the underlying engine method GetComponent and passing into it the (CircleCollider2D)
        radius = target.GetComponent<CircleCollider2D>().radius + 0.25f;
        //... finally activating the slingshot, this way we don't need to parse 2 params, but well, who cares?
        activated = true;
    }

    public void Deactivate()
    {
        // Clearing activated starts the return to the grabber's home position on the next Update.
        activated = false;
        //reset our _time var for changing again the grabber's pos
        _time = 0;
    }

}
