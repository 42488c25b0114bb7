/*
 * Decides on each collision whether the body lands. It measures the signed angle between world up
 * and the vector from the contact point to the NeckChest body, nudged by that body's velocity. It
 * calls Jump.Land only when that angle is strictly within 45 degrees, the Jump flags allow it, and
 * this object is within 90 degrees of upright.
 */
using UnityEngine;

using UnityEngine.UI;

public class Land : MonoBehaviour
{
    public Jump jumpScript;
    public Sounds soundScript;
    public Text landangle;
    public Text landVelocities;
    public Text landanglevectext;
    public Text landadjustedsumvectext;
    public Text landadjustedsumangletext;

    public float landanglefloat;
    public Vector3 landanglevec;
    public Vector3 landVector;
    public Vector3 landadjustedsumvec;
    public float landadjustedsumangle;

    public Rigidbody bodyRB;

    void Start()
    {
        jumpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Jump>();
        soundScript = GameObject.FindGameObjectWithTag("Audio1").GetComponent<Sounds>();
    }
    void Update()
    {
    }  
    void OnCollisionEnter(Collision col)
    {
        if (soundScript == null)
        {
            soundScript = GameObject.FindGameObjectWithTag("Audio1").GetComponent<Sounds>();
        }
        if (jumpScript == null)
        {
            jumpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Jump>();
        }

            bodyRB = jumpScript.NeckChest.GetComponent<Rigidbody>();
            landVector = bodyRB.velocity;
            Vector3 axis;
            // The axis flips with facing, so leaning toward the facing side gives a positive angle
            // either way.
            if (!jumpScript.facingRight)
            {
                axis = Vector3.forward;
            }
            else
            {
                axis = Vector3.back;
            }
            landanglevec = bodyRB.gameObject.transform.position - col.contacts[0].point;
            // Velocity is scaled down, x by 3 and y by 10, and its z is dropped. Example facing
            // right: offset (0,2,0) and velocity (3,-10,0) give (1,1,0), an angle of exactly 45,
            // which fails the strict < 45 test.
            landadjustedsumvec = landanglevec + new Vector3(landVector.x / 3f, landVector.y / 10f);
            landadjustedsumangle = AngleSigned(Vector3.up, landadjustedsumvec, axis);

        if (!jumpScript.isCrashing && jumpScript.isReadyToLand && !jumpScript.isLanding && landadjustedsumangle > -45f && landadjustedsumangle < 45f && FootUprightCheck())
        {
            jumpScript.Land();
            jumpScript.isLanding = true;
            jumpScript.isReadyToLand = false;
            jumpScript.isReadyToJump = false;
            soundScript.LandAudio();

        }


    }
    /// <summary>
    /// Atan2 of the cross product projected on n against the dot product gives an angle in degrees
    /// from -180 to 180, positive when turning v1 toward v2 runs counterclockwise about n.
    /// </summary>
    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        return Mathf.Atan2(
            Vector3.Dot(n, Vector3.Cross(v1, v2)),
            Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
    }

    public bool FootUprightCheck()
    {
        // eulerAngles.z lies in 0 to 360, so this accepts tilts under 90 degrees either way, and
        // exactly 90 or 270 returns false.
        if (gameObject.transform.rotation.eulerAngles.z < 90f || gameObject.transform.rotation.eulerAngles.z > 270f)
        {
            return true;
        }
        return false;
    }


}
