/*
 * Holds sixteen ConfigurableJoint references for a jointed body plus the limb1 and limb2 objects,
 * counts Space presses in step, and calls Stand on every press.
 */
using UnityEngine;
using DG.Tweening;

public class Jump1 : MonoBehaviour
{   
    public ConfigurableJoint NeckChest;
    public ConfigurableJoint midBody;
    public ConfigurableJoint lowerBody;
    public ConfigurableJoint backFoot;
    public ConfigurableJoint frontFoot;
    public ConfigurableJoint backCalf;
    public ConfigurableJoint frontCalf;
    public ConfigurableJoint backFemur;
    public ConfigurableJoint frontFemur;
    public ConfigurableJoint backHand;
    public ConfigurableJoint frontHand;
    public ConfigurableJoint backForearm;
    public ConfigurableJoint frontForearm;
    public ConfigurableJoint backUpperarm;
    public ConfigurableJoint frontUpperarm;
    public ConfigurableJoint head;
    /// <summary>
    /// Only ever increased, by one per Space press, and nothing shown resets it, so the step 1
    /// check holds from the first press until the second.
    /// </summary>
    private int step;
    public GameObject limb1;
    public GameObject limb2;

    // Start is called before the first frame update
    void Start()
    {
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding Space advances step
        // once.
        if (Input.GetKeyDown(KeyCode.Space)) { 
            step = step + 1;
            Debug.Log("key");
            Stand();
        }
        if (step == 1) { 
        }   
        if (step == 2) { 
        }
    }

    void Crouch() { 
    }  

    void Jump2(){ 
    } 

    void Tuck(){ 
    } 

    void ReadyToLand(){
    }    

    void Stand(){ 
    }    


}
