/*
 * Each LateUpdate keeps this object's local y at half of LowerTire's local y, leaving x and z
 * unchanged, after tires have moved that frame.
 */
using UnityEngine;

public class TireScript : MonoBehaviour
{
    public GameObject UpperTire;
    public GameObject LowerTire;
    // Use this for initialization
    void Start()
    {

    }
	void LateUpdate()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, LowerTire.transform.localPosition.y / 2, transform.localPosition.z);
    }
}
