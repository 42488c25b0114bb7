/*
 * Moves the menu camera. By default it pans back and forth along x between Spot1 and Spot2 while
 * turning the skybox. When isOnCharacterSelect is set, it instead glides once from its position on
 * that frame toward charSelectSpot. ShowLevel only rewrites the stored spot fields; it does not
 * move the camera.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour
{

    public GameObject Spot1;
    public GameObject Spot2;
    public GameObject Spot3;
    public float distance;
    public float panSpeed = 1f;
    public float timer ;
    public Vector3 newSpot;
    public Vector3 oldSpot;
    public Vector3 speed = Vector3.zero;
    public Vector3 otherNewSpot;
    public Vector3 charSelectSpot;
    public Vector3 ogspot;
    public float skyRotation;
    /// <summary>
    /// Switches FixedUpdate between the idle pan and the one-time glide to charSelectSpot.
    /// </summary>
    public bool isOnCharacterSelect = false;
    /// <summary>
    /// Seconds elapsed in the glide. It is never reset here, so the glide happens only once.
    /// </summary>
    public float timer2 = 0;

    // Use this for initialization
    void Start()
    {
        // Keeps the starting z so the idle positions stay at the camera's original depth.
        distance = transform.position.z;
        transform.position = new Vector3(Spot1.transform.position.x, transform.position.y, distance);
        newSpot = new Vector3(Spot1.transform.position.x, transform.position.y, distance);
        oldSpot = new Vector3(Spot3.transform.position.x, transform.position.y, distance);
        ogspot = transform.position;
    }

    void OnEnable()
    {
    }

    void FixedUpdate()
    {

        if (isOnCharacterSelect)
        {
            // Only true on the first glide step, which snapshots the start point so each step
            // damps from the same origin.
            if (timer2 == 0)
            {
                oldSpot = transform.position;
            }

            if (timer2 < 1)
            {
                timer2 += Time.deltaTime;
                // The smoothing time grows with timer2, and stepping stops once timer2 reaches 1,
                // about one second of fixed steps.
                transform.position = Vector3.SmoothDamp(oldSpot, charSelectSpot, ref speed, timer2);
            }

        }
        else
        {
            // Flipping the sign when x passes either Spot2 or Spot1 bounces the camera between
            // them. It can briefly overshoot before turning back.
            if (transform.position.x > Spot2.transform.position.x)
            {
                panSpeed = -panSpeed;
            }

            if (transform.position.x < Spot1.transform.position.x)
            {
                panSpeed = -panSpeed;
            }

            // Subtracting Vector3.left moves +x by panSpeed each fixed step, so positive panSpeed
            // pans right.
            transform.position -= Vector3.left * panSpeed;

            skyRotation += 0.03f;
            // Keeps the rotation in 0 to 360 degrees; it gains 0.03 each fixed step.
            skyRotation %= 360;
            RenderSettings.skybox.SetFloat("_Rotation", skyRotation);
        }

    }

    /// <summary>
    /// Only level 1 or 2 changes the spots, while any call sets distance to 6. Level 1 maps Spot3
    /// to Spot2, level 2 maps Spot2 to Spot1.
    /// </summary>
    public void ShowLevel(int level)
    {
        distance = 6;

        if (level == 1)
        {
            otherNewSpot = new Vector3(Spot3.transform.position.x, transform.position.y, distance);
            oldSpot = otherNewSpot;
            newSpot = new Vector3(Spot2.transform.position.x, transform.position.y, distance);
        }


        if (level == 2)
        {
            otherNewSpot = new Vector3(Spot2.transform.position.x, transform.position.y, distance);
            oldSpot = otherNewSpot;
            newSpot = new Vector3(Spot1.transform.position.x, transform.position.y, distance);
        }

    }


}
