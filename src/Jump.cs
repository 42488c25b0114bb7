/*
 * Drives a ragdoll built from ConfigurableJoints through a jump, one Space press or button click
 * at a time, by steering each joint's targetRotation. Each accepted press advances step, which
 * picks a pose: crouch, take-off, one or two mid-air moves chosen on the Game component, then a
 * release pose. Every pose method snapshots the current angles with SetCurrentRot, writes end
 * angles into the newrot fields and resets timer. Crouch then blends every joint from snapshot to
 * target each frame, at a rate set by timerMultiplier. Spring strengths are swapped per phase, and
 * Land, Die and the landing check share the same step, timer and angle fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Start needs an object tagged _manager that carries Game and an object tagged NeckChest. The
/// joint, sprite, sound and UI references are never assigned in this class, so they must be set
/// before Start runs.
/// </summary>
public class Jump : MonoBehaviour
{

    /// <summary>
    /// Gates input in Update. This class only ever sets it true: at first, and again while landing
    /// once the chest has slowed down.
    /// </summary>
    public bool isReadyToJump = true;
    public Sounds soundScript;
    public ConfigurableJoint frontFootStiff;
    public ConfigurableJoint backFootStiff;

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
    /// Counts accepted presses. 1 is crouch, 2 is take-off, 3 is the first move, 4 is the second
    /// move, and 5 or more is release. It goes back to 0 while landing slowly and is forced to 5 by
    /// checkHeightLanding.
    /// </summary>
    public int step;
    public GameObject NeckChest;
    public GameObject Man;

    public float worldrotbackfoot;
    public float worldrotfrontfoot;

    /// <summary>
    /// Picks the sign and yaw used when posing the feet on a slope, and which branch Crouch takes.
    /// When it is false, Start swaps the draw order and the limb sprites once.
    /// </summary>
    public bool facingRight;

    /// <summary>
    /// The rot fields hold the start angles of the current blend, in degrees. SetCurrentRot fills
    /// them from negated local z Euler angles, so each lies in (-360, 0] until the upper-arm wrap
    /// is applied.
    /// </summary>
    private float rotNeck;

    private float rotMidBody;

    private float rotLowerBody;

    private float rotbackFoot;

    private float rotFrontFoot;

    private float rotbackCalf;

    private float rotFrontCalf;

    private float rotbackFemur;

    private float rotFrontFemur;

    private float rotBackHand;

    private float rotFrontHand;

    private float rotBackForearm;

    private float rotFrontForeArm;

    private float rotBackUpperArm;

    private float rotFrontUpperArm;

    private float rotHead;


    /// <summary>
    /// The newrot fields hold the end angles of the current blend. Each pose method writes them,
    /// and Crouch reads them every frame until the next pose replaces them.
    /// </summary>
    public float newrotNeck;

    public float newrotMidBody;

    public float newrotLowerBody;

    public float newrotbackFoot;

    public float newrotFrontFoot;

    public float newrotbackCalf;

    public float newrotFrontCalf;

    public float newrotbackFemur;

    public float newrotFrontFemur;

    public float newrotBackHand;

    public float newrotFrontHand;

    public float newrotBackForearm;

    public float newrotFrontForeArm;

    public float newrotBackUpperArm;

    public float newrotFrontUpperArm;

    /// <summary>
    /// Midpoints between the upper-arm start and end angles. Crouch blends to these in the first
    /// half of timer and away from them in the second, so the arm swings through the chosen side.
    /// </summary>
    public float newrotFrontUpperArm12;

    public float newrotBackUpperArm12;

    public float newrotHead;


    /// <summary>
    /// Blend progress. It is 0 when a pose starts, Crouch adds deltaTime times timerMultiplier each
    /// frame, and the blend is complete at 1. A pose therefore takes about 1/timerMultiplier
    /// seconds; for example, 1.7 gives about 0.59 s.
    /// </summary>
    public float timer;
    public float timerMultiplier;

    /// <summary>
    /// While this is true, Update runs Crouch every frame regardless of timer and checks for
    /// leaving the ground. This class only ever clears it.
    /// </summary>
    public bool isLanding;
    public bool isCrashing;
    /// <summary>
    /// Set true when the release pose is applied, and false when a new crouch starts.
    /// </summary>
    public bool isReadyToLand;


    private GameObject backFootGO;

    private GameObject frontFootGO;

    public GameObject test;
    public GameObject prefab;

    public Game gameScript;

    /// <summary>
    /// The click counterpart of Space. It is cleared only when a press is accepted, so a click made
    /// while not ready stays pending.
    /// </summary>
    public bool jumpclicked;

    public SpriteRenderer backhandsp;
    public SpriteRenderer backupperarmsp;
    public SpriteRenderer backforearmsp;
    public SpriteRenderer backupperlegsp;
    public SpriteRenderer backcalfsp;
    public SpriteRenderer backfootsp;
    public SpriteRenderer lowerbacksp;
    public SpriteRenderer midbacksp;
    public SpriteRenderer neckchestsp;
    public SpriteRenderer headsp;

    public SpriteRenderer jawsp;

    public SpriteRenderer frontupperlegsp;
    public SpriteRenderer frontcalfsp;
    public SpriteRenderer frontfootsp;
    public SpriteRenderer frontarmsp;
    public SpriteRenderer fronthandsp;
    public SpriteRenderer frontforearmsp;

    public SpriteRenderer backhandsp2;
    public SpriteRenderer backupperarmsp2;
    public SpriteRenderer backforearmsp2;
    public SpriteRenderer backupperlegsp2;
    public SpriteRenderer backcalfsp2;
    public SpriteRenderer backfootsp2;
    public SpriteRenderer lowerbacksp2;
    public SpriteRenderer lowerbacksp3;
    public SpriteRenderer midbacksp2;
    public SpriteRenderer midbacksp3;
    public SpriteRenderer neckchestsp2;
    public SpriteRenderer headsp2;
    public SpriteRenderer jawsp2;
    public SpriteRenderer frontupperlegsp2;
    public SpriteRenderer frontcalfsp2;
    public SpriteRenderer frontfootsp2;
    public SpriteRenderer frontarmsp2;
    public SpriteRenderer fronthandsp2;
    public SpriteRenderer frontforearmsp2;

    /// <summary>
    /// Shared by both raycasting methods; it holds the most recent ground hit below RayPointFoot.
    /// </summary>
    RaycastHit raycastHit;
    public GameObject RayPointFoot;
    /// <summary>
    /// Limits the downward ground ray to these layers.
    /// </summary>
    public LayerMask mask;

    public Button MoveOneButton;
    public Button MoveTwoButton;
    public Button switchButton;

    public Text landangle;

    public Text landVelocities;

    /// <summary>
    /// Incremented by Land. On the next crouch it both lowers the spring power and triggers the
    /// reset of the Game move tallies.
    /// </summary>
    public int jumpscompletedinjump;

    /// <summary>
    /// Scratch slot used only to swap sprites between two renderers.
    /// </summary>
    public Sprite tempSprite;

    public Text AngleLabel;

    /// <summary>
    /// The joint drives as they stood at Start, in a fixed order: 0 front femur, 1 back femur, 2
    /// front calf, 3 back calf, 4 front foot, 5 back foot, 6 lower body, 7 mid body, 8 front hand,
    /// 9 back hand, 10 front forearm, 11 back forearm, 12 front upper arm, 13 back upper arm, 14
    /// head. SetSpringJumping scales from these saved values, so repeated jumps never compound the
    /// scaling.
    /// </summary>
    public JointDrive[] jointJumpDrives;


    // Use this for initialization
    void Start()
    {
        // If no object has this tag, FindGameObjectWithTag returns null and the GetComponent call
        // throws, so the manager must exist before this component starts.
        gameScript = GameObject.FindGameObjectWithTag("_manager").GetComponent<Game>();
        timerMultiplier = 1f;

        gameScript.EnableButtons();
        gameScript.EnableButtons2();

        gameScript.playerHead = GameObject.FindGameObjectWithTag("NeckChest");

        // Each new jumper starts with a zero jump score on the shared Game component.
        gameScript.jumpScore = 0;

        // This runs after gameScript is assigned because it only rotates the foot bodies when
        // gameScript and its Player are present. It also replaces the timerMultiplier of 1 set
        // above with 100.
        SetInitialFootRotation();
	    // A jumper that faces left gets the mirrored draw order and swapped limb sprites once, at
	    // spawn.
	    if(!facingRight)
	    {
            SwitchSortingLayerBody();
	    }
	    // This has to run before the first press, because SetSpringJumping reads jointJumpDrives.
	    // None of the earlier Start steps touch the drives, so the array captures the values the
	    // joints were configured with.
	    SetOGJumpSpring();

    }


    /// <summary>
    /// Toggles between two draw orders. The choice depends on whether backhandsp currently has
    /// order 1, and because the method writes that same value, successive calls alternate. For
    /// example, starting from 5 the first call sets it to 1; the next call sees 1 and sets 35; the
    /// call after that sees 35 and sets 1 again.
    /// </summary>
    public void SwitchSortingLayerBody()
    {
	    if(backhandsp.sortingOrder != 1)
	    {
		    // First layout: back-side parts get low numbers and are drawn behind the torso, and
		    // front-side parts get high numbers and are drawn on top.
		    backhandsp.sortingOrder = 1;
		    backupperarmsp.sortingOrder = 3;
		    backupperarmsp2.sortingOrder = 4;
		    backforearmsp.sortingOrder = 5;
		    backupperlegsp.sortingOrder = 7;
		    backupperlegsp2.sortingOrder = 8;
		    backcalfsp.sortingOrder = 9;
		    backcalfsp2.sortingOrder = 10;
		    backfootsp.sortingOrder = 11;
		    backfootsp2.sortingOrder = 12;
		    lowerbacksp.sortingOrder = 13;
		    lowerbacksp2.sortingOrder = 14;
		    lowerbacksp3.sortingOrder = 15;
		    midbacksp.sortingOrder = 16;
		    midbacksp2.sortingOrder = 17;
		    neckchestsp.sortingOrder = 18;
		    neckchestsp2.sortingOrder = 19;
		    headsp.sortingOrder = 20;
		    headsp2.sortingOrder = 21;
		    jawsp.sortingOrder = 22;
		    jawsp2.sortingOrder = 23;
		    frontupperlegsp.sortingOrder = 24;
		    frontupperlegsp2.sortingOrder = 25;
		    frontcalfsp.sortingOrder = 26;
		    frontcalfsp2.sortingOrder = 27;
		    frontfootsp.sortingOrder = 28;
		    frontfootsp2.sortingOrder = 29;
		    frontarmsp.sortingOrder = 30;
		    frontarmsp2.sortingOrder = 31;
		    fronthandsp.sortingOrder = 32;
		    frontforearmsp.sortingOrder = 34;
	    }
	    else
	    {
		    // Second layout, roughly the reverse: back-side limbs get high numbers and front-side
		    // limbs get low numbers, so the figure reads as mirrored.
		    backhandsp.sortingOrder = 35;
		    backupperarmsp.sortingOrder = 33;
		    backupperarmsp2.sortingOrder = 34;
		    backforearmsp.sortingOrder = 31;
		    backupperlegsp.sortingOrder = 27;
		    backupperlegsp2.sortingOrder = 28;
		    backcalfsp.sortingOrder = 28;
		    backcalfsp2.sortingOrder = 29;
		    backfootsp.sortingOrder = 25;
		    backfootsp2.sortingOrder = 30;
		    lowerbacksp.sortingOrder = 21;
		    lowerbacksp2.sortingOrder = 22;
		    lowerbacksp3.sortingOrder = 25;
		    midbacksp.sortingOrder = 17;
		    midbacksp2.sortingOrder = 18;
		    neckchestsp.sortingOrder = 19;
		    neckchestsp2.sortingOrder = 20;
		    headsp.sortingOrder = 21;
		    headsp2.sortingOrder = 22;
		    jawsp.sortingOrder = 23;
		    jawsp2.sortingOrder = 24;
		    frontupperlegsp.sortingOrder = 11;
		    frontupperlegsp2.sortingOrder = 12;
		    frontcalfsp.sortingOrder = 9;
		    frontcalfsp2.sortingOrder = 10;
		    frontfootsp.sortingOrder = 7;
		    frontfootsp2.sortingOrder = 11;
		    frontarmsp.sortingOrder = 5;
		    frontarmsp2.sortingOrder = 6;
		    fronthandsp.sortingOrder = 3;
		    frontforearmsp.sortingOrder = 1;
	    }
	    // The sprites are swapped on every call, matching the flipped draw order. Calling the
	    // method twice restores both the order and the sprites.
	    SwitchManSprites();
    }



    /// <summary>
    /// Exchanges the sprite between each matching back and front renderer pair for upper arms,
    /// forearms, hands, thighs, calves and feet. The exchange is its own inverse.
    /// </summary>
    public void SwitchManSprites ()
    {
	    tempSprite = backupperarmsp.sprite;
	    backupperarmsp.sprite = frontarmsp.sprite;
	    frontarmsp.sprite = tempSprite;

	    tempSprite = backupperarmsp2.sprite;
	    backupperarmsp2.sprite = frontarmsp2.sprite;
	    frontarmsp2.sprite = tempSprite;

	    tempSprite = backforearmsp.sprite;
	    backforearmsp.sprite = frontforearmsp.sprite;
	    frontforearmsp.sprite = tempSprite;

	    tempSprite = backhandsp.sprite;
	    backhandsp.sprite = fronthandsp.sprite;
	    fronthandsp.sprite = tempSprite;

	    tempSprite = backupperlegsp.sprite;
	    backupperlegsp.sprite = frontupperlegsp.sprite;
	    frontupperlegsp.sprite = tempSprite;

	    tempSprite = backcalfsp.sprite;
	    backcalfsp.sprite = frontcalfsp.sprite;
	    frontcalfsp.sprite = tempSprite;

	    tempSprite = backfootsp.sprite;
	    backfootsp.sprite = frontfootsp.sprite;
	    frontfootsp.sprite = tempSprite;
    }

    // Update is called once per frame
    void Update()
    {
        // While landing, a chest speed under 8 units per second re-arms the jump and resets step
        // to 0, so the next press starts a fresh crouch. This check runs before input is read, so
        // a press in the same frame already counts.
        if (isLanding)
        {
            if (NeckChest.GetComponent<Rigidbody>().velocity.magnitude < 8)
            {
                isReadyToJump = true;

                step = 0;
            }
        }

        if ((Input.GetKeyDown(KeyCode.Space) && isReadyToJump == true) || (jumpclicked == true && isReadyToJump == true))
        {
            // Each accepted press moves step forward by exactly one before the pose for that step
            // is chosen.
            step++;
            Debug.Log("key");
            // Clearing the click here makes one click advance exactly one step.
            jumpclicked = false;
            if (step == 1)
    		{
                // After an earlier landing in this run, the Game move and flip tallies are cleared
                // before scoring resumes. On the first jump, scoring is only switched on.
                if (jumpscompletedinjump > 0)
                {
                    gameScript.countScore = true;
                    gameScript.movesString = string.Empty;
                    gameScript.flipString = string.Empty;
                    gameScript.fliprotation = 0.00f;
                    gameScript.FirstText = true;

                    gameScript.Backflips = 0;
                    gameScript.Frontflips = 0;
                    gameScript.moveNumber = 10;

                }
                else
                {
                    gameScript.countScore = true;
                }

                // Power falls with the jumps already completed: 0 gives 1 (full springs); 1 gives
                // 1 - 0.9 = 0.1; 2 gives -0.8, which is clamped to 0.1. Only the first jump from
                // rest gets full joint strength.
                SetSpringJumping(Mathf.Clamp(1 - 0.9f*jumpscompletedinjump, 0.1f, 1f));


		        Debug.Log("Jumps completed"+jumpscompletedinjump);
		        // Wakes the ragdoll when the chest body is asleep, so the new joint targets take
		        // effect.
		        WakeUp ();
                gameScript.DisableButtons();

                gameScript.onFinishTrigger = false;

                // The feet were left fully rotation-locked by SetInitialFootRotation or Land.
                // Unfreezing frees rotation about z while keeping the feet on their z plane.
                UnFreezeFootRotation();

			    // Clearing isLanding returns Crouch to its timer-limited mode and stops the
			    // per-frame landing checks in Update.
			    if (isLanding)
			    {
				    isLanding = false;
			    }

			    isReadyToLand = false;
			    // Snapshots the live pose before the targets are overwritten, so the blend starts
			    // from where the body actually is rather than from the last target.
			    SetCurrentRot ();
			    newrotFrontCalf = 120f;
			    newrotbackCalf = 120f;

			    newrotFrontFemur = -100f;
			    newrotbackFemur = -100f;

			    newrotbackFoot = -25f;
			    newrotFrontFoot = -25f;

			    newrotFrontHand = 0f;
			    newrotBackHand = 0f;

			    newrotFrontForeArm = 10f;
			    newrotBackForearm = 10f;

			    newrotBackUpperArm = 25f;
			    newrotFrontUpperArm = 25f;

			    // Wraps the snapshot into (-180, 180]. For example, a local z of 350 gives -350,
			    // and adding 360 gives 10. This keeps the midpoint below on the side the pose
			    // expects.
			    if (rotFrontUpperArm <= -180) {
				    rotFrontUpperArm += 360;
			    }
			    if (rotBackUpperArm <= -180) {
				    rotBackUpperArm += 360;
			    }
			    // With a start of 10 and a target of 25, the midpoint is 10 + 15 / 2 = 17.5.
			    newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
			    newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

			    newrotHead = 10f;

			    newrotMidBody = -10f;

			    newrotLowerBody = -10f;

			    Debug.Log ("Crouch");
			    

			    timer = 0f;
			    // 1.7 means the crouch completes in about 0.59 s.
			    timerMultiplier = 1.7f;                
		    }
    		else if (step == 2) 
    		{
                gameScript.onFinishTrigger = false;
                // Take-off: legs straighten to 0, feet point to 45, and the arms swing to -170.
                soundScript.JumpAudio();
			    SetCurrentRot ();
			    WakeUp ();
			    newrotFrontCalf = 0f;
			    newrotbackCalf = 0f;

			    newrotFrontFemur = 0f;
			    newrotbackFemur = 0f;

			    newrotbackFoot = 45f;
			    newrotFrontFoot = 45f;

			    newrotFrontHand = -10f;
			    newrotBackHand = -10f;

			    newrotFrontForeArm = -10f;
			    newrotBackForearm = -10f;

			    // From a crouch at 25, -170 is 195 degrees away, more than half a turn. Quaternion
			    // blending takes the shorter 165-degree arc, so the midpoint of -72.5 splits the
			    // swing into two 97.5-degree halves that pass the intended way.
			    newrotBackUpperArm = -170f;
			    newrotFrontUpperArm = -170f;

			    if (rotFrontUpperArm <= -180) 
			    {
				    rotFrontUpperArm += 360;
			    }
			    if (rotBackUpperArm <= -180) 
			    {
				    rotBackUpperArm += 360;
			    }
			    newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
			    newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

			    newrotHead = -20f;

			    newrotMidBody = 0f;

			    newrotLowerBody = 0f;
			   

			    Debug.Log ("Jump");
			    // 4.1 means the take-off blend completes in about 0.24 s.
			    timerMultiplier = 4.1f;
			    timer = 0f;
    		}
    		else if (step == 3) 
    		{
                soundScript.JumpAudio();
			    // move1Num maps 0 to 9 in this order: Tuck, Pike, Scissor, KneeTuck, Layout,
			    // Super, StretchPike, Viper, Plank, Bolt. Any other value plays the sound but
			    // starts no new pose, so the current blend carries on.
			    if (gameScript.move1Num == 0) 
			    {
				    Tuck();
			    }
			    if (gameScript.move1Num == 1) 
			    {
				    Pike();
			    }
			    if (gameScript.move1Num == 2) 
			    {
				    Scissor();
			    }
			    if (gameScript.move1Num == 3) 
			    {
				    KneeTuck();
			    }
			    if (gameScript.move1Num == 4) 
			    {
				    Layout();
			    }
			    if (gameScript.move1Num == 5) 
			    {
				    Super();
			    }
                if (gameScript.move1Num == 6)
                {
                    StretchPike();
                }
                if (gameScript.move1Num == 7)
                {
                    Viper();
                }
                if (gameScript.move1Num == 8)
                {
                    Plank();
                }
                if (gameScript.move1Num == 9)
                {
                    Bolt();
                }
    		}
		    else if (step == 4 && gameScript.move2Num != 0) 
		    {
                soundScript.JumpAudio();
			    if (gameScript.move2Num == 1) 
			    {
                    Tuck();
			    }
			    if (gameScript.move2Num == 2) 
			    {
				    Pike();
			    }
			    if (gameScript.move2Num == 3) 
			    {
				    Scissor();
			    }
			    if (gameScript.move2Num == 4) 
			    {
				    KneeTuck();
			    }
			    if (gameScript.move2Num == 5) 
			    {
				    Layout();
			    }
			    if (gameScript.move2Num == 6) 
			    {
				    Super();
			    }
                if (gameScript.move2Num == 7)
                {
                    StretchPike();
                }
                if (gameScript.move2Num == 8)
                {
                    Viper();
                }
                if (gameScript.move2Num == 9)
                {
                    Plank();
                }
                if (gameScript.move2Num == 10)
                {
                    Bolt();
                }
		    }
		    // With no second move, this check comes before the release block, so the fourth press
		    // jumps straight to step 5 and releases in the same frame.
		    if (step == 4 && gameScript.move2Num == 0)
		    {
			    step++;
		    }
		    // Release is applied on the fifth press (the fourth if there is no second move) and on
		    // every later press. Step 5 plays the jump sound; later presses play the wave sound
		    // and reapply the release pose from the current position.
		    if (step >= 5) 
		    {
                if (step == 5)
                {
                    soundScript.JumpAudio();
                }
                else
                {
                    soundScript.WaveAudio();
                }
			    SetCurrentRot ();
			    isReadyToLand = true;
			    // Release springs are set before the targets. Blending starts next, at a
			    // multiplier of 2, which takes about 0.5 s.
			    SetReleaseSpring ();
			    newrotFrontCalf = 40f;
			    newrotbackCalf = 40f;

			    newrotFrontFemur = -40f;
			    newrotbackFemur = -40f;

			    newrotbackFoot = 0f;
			    newrotFrontFoot = 0f;

			    newrotFrontHand = 0f;
			    newrotBackHand = 0f;

			    newrotFrontForeArm = -30f;
			    newrotBackForearm = -30f;

			    newrotBackUpperArm = -90f;
			    newrotFrontUpperArm = -90f;

			    if (rotFrontUpperArm <= -180) 
			    {
				    rotFrontUpperArm += 360;
			    }
			    if (rotBackUpperArm <= -180) 
			    {
				    rotBackUpperArm += 360;
			    }
			    newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
			    newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

			    newrotHead = 0f;

			    newrotMidBody = -10f;

			    newrotLowerBody = -10f;
	
			    Debug.Log ("Release");
			    timerMultiplier = 2f;
			    timer = 0f;
		    }
        }
	    // Outside landing, the blend runs only until timer passes 1; after that the last targets
	    // stay on the joints. While landing, Crouch runs every frame so the foot-levelling branch
	    // keeps acting as timer keeps growing.
	    if (timer <= 1 && !isLanding) {
		    Crouch ();
	    }
	    if (isLanding) {
		    Crouch ();
		    checkHeightLanding ();
	    }
    }


    /// <summary>
    /// During landing, casts a ray up to 100 units down from RayPointFoot against mask. If the foot
    /// is more than 0.5 above the hit and the front foot is falling faster than 2.5 units per
    /// second, the body is treated as back in the air. For example, a foot at y 3.0 over ground at
    /// 2.2 (a gap of 0.8) while falling at -3 reapplies the release pose.
    /// </summary>
    public void checkHeightLanding ()
    {
        // The vector only sets the direction; the reach comes from the maxDistance argument of
        // 100.
        Physics.Raycast(RayPointFoot.transform.position, Vector3.down * 100, out raycastHit, 100, mask);
        // Draws the ground normal for 5 seconds in the editor view; it does not affect the result.
        Debug.DrawRay(raycastHit.point, raycastHit.normal * 10, Color.white, 5f);
        if ((RayPointFoot.transform.position.y - raycastHit.point.y) > 0.5)
        {
            if (frontFoot.GetComponent<Rigidbody> ().velocity.y < -2.5)
            {
                // Setting step to 5 makes the next press step 6, which plays the wave sound and
                // reapplies the release pose.
                step = 5;

                // The feet were rotation-locked during landing, so they are freed about z before
                // the release targets take over.
                UnFreezeFootRotation();
                SetCurrentRot();
                newrotFrontCalf = 40f;
                newrotbackCalf = 40f;

                newrotFrontFemur = -40f;
                newrotbackFemur = -40f;

                newrotbackFoot = 0f;
                newrotFrontFoot = 0f;
                
                newrotFrontHand = 0f;
                newrotBackHand = 0f;

                newrotFrontForeArm = -30f;
                newrotBackForearm = -30f;

                newrotBackUpperArm = -90f;
                newrotFrontUpperArm = -90f;

                if (rotFrontUpperArm <= -180)
                {
                    rotFrontUpperArm += 360;
                }
                if (rotBackUpperArm <= -180)
                {
                    rotBackUpperArm += 360;
                }
                newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
                newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

                newrotHead = 0f;

                newrotMidBody = -10f;

                newrotLowerBody = -10f;

                Debug.Log("Release Again");
                timerMultiplier = 2f;
                timer = 0f;
                // Clearing the landing flags stops this check and the chest-speed re-arm until
                // landing is set again.
                isLanding = false;
                isCrashing = false;
                isReadyToLand = true;
            }
        }
    }

    /// <summary>
    /// Returns the tilt of the ground under the foot in degrees: 0 on flat ground, and at most 180
    /// in size from Vector3.Angle. The sign follows the normal's x. A normal of (-0.5, 0.866, 0) is
    /// 30 degrees from up and returns -30; (0.5, 0.866, 0) returns 30.
    /// </summary>
    public float GetNormalAngle()
    {
        Physics.Raycast(RayPointFoot.transform.position, Vector3.down * 100, out raycastHit, 100, mask);
        Debug.DrawRay(raycastHit.point, raycastHit.normal * 10, Color.white, 5f);
        float angle = Vector3.Angle(Vector3.up, raycastHit.normal);
        if (raycastHit.normal.x < 0)
        {
            angle = -angle;
        }
        return angle;
    }


    /// <summary>
    /// Tilts the feet to match the slope they spawn on. The foot targets are set to the slope
    /// angle, and timerMultiplier is set to 100, so the first Crouch frame already reaches them. At
    /// 60 frames per second, timer jumps to about 1.67, and Lerp clamps that to the end.
    /// </summary>
    public void SetInitialFootRotation()
    {
        
        if (facingRight)
        {
            newrotFrontFoot = GetNormalAngle();
            newrotbackFoot = GetNormalAngle();
        }
        else
        {
            // Facing left, the slope angle is negated so the foot targets tilt the same way on the
            // mirrored body.
            newrotFrontFoot = -GetNormalAngle();
            newrotbackFoot = -GetNormalAngle();
        }
        timer = 0f;
        timerMultiplier = 100f;

        // A Unity object converts to false when it is null or destroyed, so the bodies are only
        // rotated once the manager and its Player exist.
        if (gameScript && gameScript.Player)
        {
            Debug.Log(gameScript.Player.transform.rotation.eulerAngles);
            //foot rotation relative to the box
            if (!facingRight)
            {
                // Feet facing left are turned 180 degrees about y, so the slope angle enters with
                // the opposite sign from the right-facing case.
                backFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0, 180, GetNormalAngle()));
                frontFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0, 180, GetNormalAngle()));
            }
            else
            {
                backFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0, 0, -GetNormalAngle()));
                frontFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0, 0, -GetNormalAngle()));
            }
            // Locks the feet at the slope angle until the first crouch unfreezes them.
            FreezeFootRotation();
        }
    }

    /// <summary>
    /// Locks rotation on all three axes but leaves position free, including z.
    /// </summary>
    public void FreezeFootRotation ()
    {
	    frontFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
	    backFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    }

    /// <summary>
    /// Frees rotation about z only, and locks z position, so the feet turn and move within the 2D
    /// plane.
    /// </summary>
    public void UnFreezeFootRotation ()
    {
	    frontFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	    backFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }

    /// <summary>
    /// The shared per-frame blender for every pose, not only the crouch. It interpolates each
    /// joint's target from its rot snapshot to its newrot end angle by timer, and Quaternion.Lerp
    /// clamps timer to 0..1.
    /// </summary>
    void Crouch()
    {
        // timer advances before the targets are set, so a pose already moves on the frame it is
        // applied.
        timer += Time.deltaTime * timerMultiplier;
        if (facingRight)
        {
            frontFemur.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontFemur, 0f, 0f), Quaternion.Euler(newrotFrontFemur, 0f, 0f), timer);
            backFemur.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotbackFemur, 0f, 0f), Quaternion.Euler(newrotbackFemur, 0f, 0f), timer);
            frontCalf.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontCalf, 0f, 0f), Quaternion.Euler(newrotFrontCalf, 0f, 0f), timer);
            backCalf.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotbackCalf, 0f, 0f), Quaternion.Euler(newrotbackCalf, 0f, 0f), timer);

            if (isLanding)
            {
                // While landing, if the front foot is not level, both feet get z rotation briefly,
                // are moved from their snapshot angle toward level by timer, and are then locked
                // on all rotation axes again.
                if (frontFoot.GetComponent<Rigidbody>().rotation != Quaternion.Euler(0, 0, 0))
                {
                    frontFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                    backFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;

                    backFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Lerp(Quaternion.Euler(0,0,rotbackFoot), Quaternion.Euler(0, 0, 0), timer));
                    frontFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Lerp(Quaternion.Euler(0, 0, rotFrontFoot), Quaternion.Euler(0, 0, 0), timer));
                    frontFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                    backFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                }
            }
            else
            {

            }
            frontFoot.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontFoot, 0f, 0f), Quaternion.Euler(newrotFrontFoot, 0f, 0f), timer);
            backFoot.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotbackFoot, 0f, 0f), Quaternion.Euler(newrotbackFoot, 0f, 0f), timer);
            frontHand.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontHand, 0f, 0f), Quaternion.Euler(newrotFrontHand, 0f, 0f), timer);
            backHand.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotBackHand, 0f, 0f), Quaternion.Euler(newrotBackHand, 0f, 0f), timer);
            frontForearm.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontForeArm, 0f, 0f), Quaternion.Euler(newrotFrontForeArm, 0f, 0f), timer);
            backForearm.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotBackForearm, 0f, 0f), Quaternion.Euler(newrotBackForearm, 0f, 0f), timer);

            // The upper arms blend in two halves. At a timer of 0.25 the t value is 0.5, halfway
            // to the midpoint; at 0.75, (0.75 - 0.5) * 2 = 0.5, halfway from the midpoint to the
            // target.
            if (timer < 0.5)
            {
                frontUpperarm.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontUpperArm, 0f, 0f), Quaternion.Euler(newrotFrontUpperArm12, 0f, 0f), timer * 2);
                backUpperarm.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotBackUpperArm, 0f, 0f), Quaternion.Euler(newrotBackUpperArm12, 0f, 0f), timer * 2);
            }
            else
            {
                frontUpperarm.targetRotation = Quaternion.Lerp(Quaternion.Euler(newrotFrontUpperArm12, 0f, 0f), Quaternion.Euler(newrotFrontUpperArm, 0f, 0f), (timer - 0.5f) * 2);
                backUpperarm.targetRotation = Quaternion.Lerp(Quaternion.Euler(newrotBackUpperArm12, 0f, 0f), Quaternion.Euler(newrotBackUpperArm, 0f, 0f), (timer - 0.5f) * 2);
            }
            head.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotHead, 0f, 0f), Quaternion.Euler(newrotHead, 0f, 0f), timer);
            midBody.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotMidBody, 0f, 0f), Quaternion.Euler(newrotMidBody, 0f, 0f), timer);
            lowerBody.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotLowerBody, 0f, 0f), Quaternion.Euler(newrotLowerBody, 0f, 0f), timer);
        }
        else
        {
            frontFemur.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontFemur, 0f, 0f), Quaternion.Euler(newrotFrontFemur, 0f, 0f), timer);
            backFemur.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotbackFemur, 0f, 0f), Quaternion.Euler(newrotbackFemur, 0f, 0f), timer);
            frontCalf.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontCalf, 0f, 0f), Quaternion.Euler(newrotFrontCalf, 0f, 0f), timer);
            backCalf.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotbackCalf, 0f, 0f), Quaternion.Euler(newrotbackCalf, 0f, 0f), timer);

            if (isLanding)
            {
                // Level for a left-facing foot means a yaw of 180 with no tilt.
                if (frontFoot.GetComponent<Rigidbody>().rotation != Quaternion.Euler(0, 180, 0))
                {
                    
                    frontFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                    backFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;

                    backFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Lerp(Quaternion.Euler(0, 180, rotbackFoot), Quaternion.Euler(0, 180, 0), timer));
                    frontFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Lerp(Quaternion.Euler(0, 180, rotFrontFoot), Quaternion.Euler(0, 180, 0), timer));
                    frontFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ ;
                    backFoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                }
            }
            else
            {

            }
            frontFoot.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontFoot, 0f, 0f), Quaternion.Euler(newrotFrontFoot, 0f, 0f), timer);
            backFoot.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotbackFoot, 0f, 0f), Quaternion.Euler(newrotbackFoot, 0f, 0f), timer);
            frontHand.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontHand, 0f, 0f), Quaternion.Euler(newrotFrontHand, 0f, 0f), timer);
            backHand.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotBackHand, 0f, 0f), Quaternion.Euler(newrotBackHand, 0f, 0f), timer);
            frontForearm.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontForeArm, 0f, 0f), Quaternion.Euler(newrotFrontForeArm, 0f, 0f), timer);
            backForearm.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotBackForearm, 0f, 0f), Quaternion.Euler(newrotBackForearm, 0f, 0f), timer);

            if (timer < 0.5)
            {
                frontUpperarm.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotFrontUpperArm, 0f, 0f), Quaternion.Euler(newrotFrontUpperArm12, 0f, 0f), timer * 2);
                backUpperarm.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotBackUpperArm, 0f, 0f), Quaternion.Euler(newrotBackUpperArm12, 0f, 0f), timer * 2);
            }
            else
            {
                frontUpperarm.targetRotation = Quaternion.Lerp(Quaternion.Euler(newrotFrontUpperArm12, 0f, 0f), Quaternion.Euler(newrotFrontUpperArm, 0f, 0f), (timer - 0.5f) * 2);
                backUpperarm.targetRotation = Quaternion.Lerp(Quaternion.Euler(newrotBackUpperArm12, 0f, 0f), Quaternion.Euler(newrotBackUpperArm, 0f, 0f), (timer - 0.5f) * 2);
            }
            head.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotHead, 0f, 0f), Quaternion.Euler(newrotHead, 0f, 0f), timer);
            midBody.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotMidBody, 0f, 0f), Quaternion.Euler(newrotMidBody, 0f, 0f), timer);
            lowerBody.targetRotation = Quaternion.Lerp(Quaternion.Euler(rotLowerBody, 0f, 0f), Quaternion.Euler(newrotLowerBody, 0f, 0f), timer);
        }
    }

    /// <summary>
    /// Captures each joint's local z angle, negated to match the sign the targets use.
    /// localEulerAngles lies in [0, 360), so 30 becomes -30 and 340 becomes -340, which is the same
    /// rotation as 20. Only the upper arms are wrapped afterwards, by the pose code.
    /// </summary>
    public void SetCurrentRot()
    {
        rotFrontFemur = -frontFemur.transform.localEulerAngles.z;
        rotbackFemur = -backFemur.transform.localEulerAngles.z;
        rotFrontCalf = -frontCalf.transform.localEulerAngles.z;
        rotbackCalf = -backCalf.transform.localEulerAngles.z;
        rotbackFoot = -backFoot.transform.localEulerAngles.z;
        rotFrontFoot = -frontFoot.transform.localEulerAngles.z;
        rotFrontHand = -frontHand.transform.localEulerAngles.z;
        rotBackHand = -backHand.transform.localEulerAngles.z;
        rotFrontForeArm = -frontForearm.transform.localEulerAngles.z;
        rotBackForearm = -backForearm.transform.localEulerAngles.z;
        rotFrontUpperArm = -frontUpperarm.transform.localEulerAngles.z;
        rotBackUpperArm = -backUpperarm.transform.localEulerAngles.z;
        rotHead = -head.transform.localEulerAngles.z;
        rotMidBody = -midBody.transform.localEulerAngles.z;
        rotLowerBody = -lowerBody.transform.localEulerAngles.z;
    }

    /// <summary>
    /// Makes the figure go limp. Most joints get spring 0.5 with no damping, the upper arms 1, and
    /// the head 0.5. Maximum force and the other settings are copied from the front femur's current
    /// drive.
    /// </summary>
    public void Die()
    {
        SetCurrentRot();
        // JointDrive is a struct, so edits to this copy reach a joint only when it is assigned
        // back. That is why one value can be reused with changing springs.
        JointDrive angularXDrive = frontFemur.angularXDrive;
        angularXDrive.positionSpring = .5f;
        angularXDrive.positionDamper = 0f;
        frontFemur.angularXDrive = angularXDrive;
        backFemur.angularXDrive = angularXDrive;
        frontCalf.angularXDrive = angularXDrive;
        backCalf.angularXDrive = angularXDrive;
        frontFoot.angularXDrive = angularXDrive;
        backFoot.angularXDrive = angularXDrive;
        lowerBody.angularXDrive = angularXDrive;
        midBody.angularXDrive = angularXDrive;
        frontHand.angularXDrive = angularXDrive;
        backHand.angularXDrive = angularXDrive;
        frontForearm.angularXDrive = angularXDrive;
        backForearm.angularXDrive = angularXDrive;
        angularXDrive.positionSpring = 1f;
        frontUpperarm.angularXDrive = angularXDrive;
        backUpperarm.angularXDrive = angularXDrive;
        angularXDrive.positionSpring = .5f;
        head.angularXDrive = angularXDrive;

        Debug.Log("SpringSetDie");
    }

    /// <summary>
    /// Stiff drives for the release pose: limbs 60 with damper 0.8, upper arms 40, head 25, torso
    /// 90, feet 90. The femurs end at 90, because they are assigned again after the feet.
    /// </summary>
    public void SetReleaseSpring()
    {
        JointDrive angularXDrive = frontFemur.angularXDrive;
        angularXDrive.positionSpring = 60f;
        angularXDrive.positionDamper = 0.8f;
        frontFemur.angularXDrive = angularXDrive;
        backFemur.angularXDrive = angularXDrive;
        frontCalf.angularXDrive = angularXDrive;
        backCalf.angularXDrive = angularXDrive;
        frontHand.angularXDrive = angularXDrive;
        backHand.angularXDrive = angularXDrive;
        frontForearm.angularXDrive = angularXDrive;
        backForearm.angularXDrive = angularXDrive;
        angularXDrive.positionSpring = 40f;
        frontUpperarm.angularXDrive = angularXDrive;
        backUpperarm.angularXDrive = angularXDrive;
        angularXDrive.positionSpring = 25f;
        head.angularXDrive = angularXDrive;
        angularXDrive.positionSpring = 90f;
        lowerBody.angularXDrive = angularXDrive;
        midBody.angularXDrive = angularXDrive;
        angularXDrive.positionSpring = 90f;
        frontFoot.angularXDrive = angularXDrive;
        backFoot.angularXDrive = angularXDrive;
        frontFemur.angularXDrive = angularXDrive;
        backFemur.angularXDrive = angularXDrive;

        Debug.Log("SpringSetDie");
    }

    /// <summary>
    /// Saves the current drive of every joint into jointJumpDrives. It must run before any
    /// SetSpringJumping call, which would otherwise index a null array; Start calls it once.
    /// </summary>
    public void SetOGJumpSpring()
    {
        jointJumpDrives = new JointDrive[15];
        jointJumpDrives[0] = frontFemur.angularXDrive;
        jointJumpDrives[1] = backFemur.angularXDrive;
        jointJumpDrives[2] = frontCalf.angularXDrive;
        jointJumpDrives[3] = backCalf.angularXDrive;
        jointJumpDrives[4] = frontFoot.angularXDrive;
        jointJumpDrives[5] = backFoot.angularXDrive;
        jointJumpDrives[6] = lowerBody.angularXDrive;
        jointJumpDrives[7] = midBody.angularXDrive;
        jointJumpDrives[8] = frontHand.angularXDrive;
        jointJumpDrives[9] = backHand.angularXDrive;
        jointJumpDrives[10] = frontForearm.angularXDrive;
        jointJumpDrives[11] = backForearm.angularXDrive;
        jointJumpDrives[12] = frontUpperarm.angularXDrive;
        jointJumpDrives[13] = backUpperarm.angularXDrive;
        jointJumpDrives[14] = head.angularXDrive;
    }

    /// <summary>
    /// Scales the saved spring of every joint except the feet by power, taking its damper and
    /// maximum force from the saved front femur drive. The feet use the saved front foot drive
    /// instead. For example, a saved spring of 200 with power 0.1 gives 20.
    /// </summary>
    public void SetSpringJumping(float power)
    {
        JointDrive angularXDrive = frontFemur.angularXDrive;
        angularXDrive.positionSpring = jointJumpDrives[0].positionSpring*power;
        angularXDrive.positionDamper = jointJumpDrives[0].positionDamper;
        angularXDrive.maximumForce = jointJumpDrives[0].maximumForce;
        frontFemur.angularXDrive = angularXDrive;
        backFemur.angularXDrive = angularXDrive;
        frontCalf.angularXDrive = angularXDrive;
        backCalf.angularXDrive = angularXDrive;
        lowerBody.angularXDrive = angularXDrive;
        midBody.angularXDrive = angularXDrive;
        frontHand.angularXDrive = angularXDrive;
        backHand.angularXDrive = angularXDrive;
        frontForearm.angularXDrive = angularXDrive;
        backForearm.angularXDrive = angularXDrive;
        frontUpperarm.angularXDrive = angularXDrive;
        backUpperarm.angularXDrive = angularXDrive;
        head.angularXDrive = angularXDrive;

        angularXDrive.positionSpring = jointJumpDrives[4].positionSpring * power;
        angularXDrive.positionDamper = jointJumpDrives[4].positionDamper;
        angularXDrive.maximumForce = jointJumpDrives[4].maximumForce;
        frontFoot.angularXDrive = angularXDrive;
        backFoot.angularXDrive = angularXDrive;
    }

    /// <summary>
    /// Landing stiffness, with maximum force 200 throughout: feet 250 with damper 10, hands and
    /// forearms 60, upper arms as given, torso and thighs 250, calves 150, head 50. It snapshots
    /// the pose first.
    /// </summary>
    public void SetPositionSpringLanding(float spring)
    {
        SetCurrentRot();
        JointDrive angularXDrive = frontFemur.angularXDrive;
        angularXDrive.maximumForce = 200f;
        angularXDrive.positionSpring = 250f;
        angularXDrive.positionDamper = 10f;

        frontFoot.angularXDrive = angularXDrive;
        backFoot.angularXDrive = angularXDrive;

        angularXDrive.positionSpring = 60f;
        angularXDrive.positionDamper = 10f;

        frontHand.angularXDrive = angularXDrive;
        backHand.angularXDrive = angularXDrive;
        frontForearm.angularXDrive = angularXDrive;
        backForearm.angularXDrive = angularXDrive;
        angularXDrive.positionSpring = spring;
        frontUpperarm.angularXDrive = angularXDrive;
        backUpperarm.angularXDrive = angularXDrive;
        angularXDrive.positionSpring = 250f;
        lowerBody.angularXDrive = angularXDrive;
        midBody.angularXDrive = angularXDrive;
        frontFemur.angularXDrive = angularXDrive;
        backFemur.angularXDrive = angularXDrive;

        angularXDrive.positionSpring = 150f;
        frontCalf.angularXDrive = angularXDrive;
        backCalf.angularXDrive = angularXDrive;
        
        angularXDrive.positionSpring = 50f;
        head.angularXDrive = angularXDrive;
    }

    /// <summary>
    /// Ends a jump. It re-enables the Game buttons, counts the completed jump, sets near-straight
    /// leg targets, applies the landing springs and locks the feet. The blend runs over about 1 s
    /// at multiplier 1. It does not set isLanding, and it leaves the foot targets from the previous
    /// pose.
    /// </summary>
    public void Land()
    {
        gameScript.EnableButtons();
        SetCurrentRot();
        jumpscompletedinjump++;
        newrotFrontCalf = 0f;
        newrotbackCalf = 3f;
        newrotFrontFemur = 5f;
        newrotbackFemur = -1f;
        SetPositionSpringLanding(60f);
        // Locks all foot rotation, so the feet keep their current angle.
        frontFoot.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        backFoot.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

        // Applied after SetPositionSpringLanding, this replaces its 250/10 foot drive with 160/11.
        JointDrive angularXDrive = frontFoot.angularXDrive;
        angularXDrive.positionSpring = 160f;
        angularXDrive.positionDamper = 11f;
        frontFoot.angularXDrive = angularXDrive;
        backFoot.angularXDrive = angularXDrive;

        newrotFrontHand = 0f;
        newrotBackHand = 0f;

        newrotFrontForeArm = 0f;
        newrotBackForearm = 0f;

        newrotBackUpperArm = 0f;
        newrotFrontUpperArm = 0f;

        // Same wrap as in the poses: a snapshot of -300 becomes 60, so the midpoint toward 0 is
        // 30.
        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = 0f;

        newrotMidBody = 0f;

        newrotLowerBody = 0f;
        
        Debug.Log("Land");
        timerMultiplier = 1f;
        timer = 0f;
    }

    public IEnumerator FootLandingSpring()
    {
        yield return null;
    }

    void Stand()
    {
        
    }

    public void SetAtSpawn(int SpawnNum)
    {

    }

    /// <summary>
    /// Pike: straight knees, thighs at -110, forearms near -100, arms at -25, head 30. Multiplier 3
    /// gives about 0.33 s. Like every pose, it snapshots first, then sets targets, midpoints and
    /// the rate, and restarts timer.
    /// </summary>
    public void Pike()
    {
        SetCurrentRot();
        newrotFrontCalf = 0f;
        newrotbackCalf = 0f;

        newrotFrontFemur = -110f;
        newrotbackFemur = -110f;

        newrotbackFoot = 10f;
        newrotFrontFoot = 10f;

        newrotFrontHand = 0f;
        newrotBackHand = 0f;

        newrotFrontForeArm = -105f;
        newrotBackForearm = -95f;

        newrotBackUpperArm = -25f;
        newrotFrontUpperArm = -25f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        // For example, a snapshot of 25 gives a midpoint of (25 + -25) / 2 = 0.
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = 30f;

        newrotMidBody = -20f;

        newrotLowerBody = -12f;
        
        Debug.Log("Pike");
        timerMultiplier = 3f;
        timer = 0f;
    }

    /// <summary>
    /// Tuck: knees 130, thighs -135, forearms -120, arms 0, torso about -20. Multiplier 2.6 gives
    /// about 0.38 s.
    /// </summary>
    void Tuck()
    {
        SetCurrentRot();
        newrotFrontCalf = 130f;
        newrotbackCalf = 130f;

        newrotFrontFemur = -135f;
        newrotbackFemur = -135f;

        newrotbackFoot = 0f;
        newrotFrontFoot = 0f;

        newrotFrontHand = 0f;
        newrotBackHand = 0f;

        newrotFrontForeArm = -120f;
        newrotBackForearm = -120f;

        newrotBackUpperArm = 0f;
        newrotFrontUpperArm = 0f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = 10f;

        newrotMidBody = -20f;

        newrotLowerBody = -22f;
        
        Debug.Log("Tuck");
        timerMultiplier = 2.6f;
        timer = 0f;
    }

    /// <summary>
    /// Scissor: the legs split, with the front thigh at 20 and the back thigh at -110, and the
    /// upper arms move in opposite directions (25 and -25). Multiplier 3 gives about 0.33 s.
    /// </summary>
    void Scissor()
    {
        SetCurrentRot();
        newrotFrontCalf = 90f;
        newrotbackCalf = 25f;

        newrotFrontFemur = 20f;
        newrotbackFemur = -110f;

        newrotbackFoot = -25f;
        newrotFrontFoot = 0f;

        newrotFrontHand = -15f;
        newrotBackHand = -15f;

        newrotFrontForeArm = -70f;
        newrotBackForearm = -70f;

        newrotBackUpperArm = 25f;
        newrotFrontUpperArm = -25f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = -45f;

        newrotMidBody = -15f;

        newrotLowerBody = -15f;
        
        Debug.Log("Scissor");
        timerMultiplier = 3f;
        timer = 0f;
    }

    /// <summary>
    /// Layout: knees 90, thighs 15, feet 80, upper arms 90, torso 25, head -45. Multiplier 2 gives
    /// about 0.5 s.
    /// </summary>
    void Layout()
    {
        SetCurrentRot();
        newrotFrontCalf = 90f;
        newrotbackCalf = 90f;

        newrotFrontFemur = 15f;
        newrotbackFemur = 15f;

        newrotbackFoot = 80f;
        newrotFrontFoot = 80f;

        newrotFrontHand = -15f;
        newrotBackHand = -15f;

        newrotFrontForeArm = -30f;
        newrotBackForearm = -30f;

        newrotBackUpperArm = 90f;
        newrotFrontUpperArm = 90f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = -45f;

        newrotMidBody = 25f;

        newrotLowerBody = 25f;
        
        Debug.Log("Layout");
        timerMultiplier = 2f;
        timer = 0f;
    }

    /// <summary>
    /// Plank: legs, arms and torso all at 0, hands at 25, feet at -20. Multiplier 2 gives about 0.5
    /// s; the log text is "Board".
    /// </summary>
    void Plank()
    {
        SetCurrentRot();
        newrotFrontCalf = 0f;
        newrotbackCalf = 0f;
        
        newrotFrontFemur = 0f;
        newrotbackFemur = -0f;

        newrotbackFoot = -20f;
        newrotFrontFoot = -20f;

        newrotFrontHand = 25f;
        newrotBackHand = 25f;

        newrotFrontForeArm = 0f;
        newrotBackForearm = -0f;

        newrotBackUpperArm = 0f;
        newrotFrontUpperArm = 0f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = 0f;

        newrotMidBody = 0f;

        newrotLowerBody = 0f;
        Debug.Log("Board");
        timerMultiplier = 2f;
        timer = 0f;
    }

    /// <summary>
    /// Super: knees near 80, feet near 40, upper arms at -150 and -165, head -55. Multiplier 3
    /// gives about 0.33 s.
    /// </summary>
    void Super()
    {
        SetCurrentRot();
        newrotFrontCalf = 85f;
        newrotbackCalf = 79f;
        
        newrotFrontFemur = 0f;
        newrotbackFemur = 5f;

        newrotbackFoot = 40f;
        newrotFrontFoot = 35f;

        newrotFrontHand = 25f;
        newrotBackHand = 25f;

        newrotFrontForeArm = 5f;
        newrotBackForearm = 10f;

        newrotBackUpperArm = -165f;
        newrotFrontUpperArm = -150f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = -55f;

        newrotMidBody = 5f;

        newrotLowerBody = 10f;
		Debug.Log ("Super");
        timerMultiplier = 3f;
        timer = 0f;
    }

    /// <summary>
    /// KneeTuck: only the front leg folds (knee 140, thigh -135), while the back leg stays at 0.
    /// Multiplier 2 gives about 0.5 s.
    /// </summary>
    void KneeTuck()
    {
        SetCurrentRot();
        newrotFrontCalf = 140f;
        newrotbackCalf = 0f;

        newrotFrontFemur = -135f;
        newrotbackFemur = -0f;

        newrotbackFoot = 20f;
        newrotFrontFoot = 20f;

        newrotFrontHand = 25f;
        newrotBackHand = 25f;

        newrotFrontForeArm = -85f;
        newrotBackForearm = -85f;

        newrotBackUpperArm = -20f;
        newrotFrontUpperArm = -20f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = 30f;

        newrotMidBody = -20f;

        newrotLowerBody = 0f;
        Debug.Log("KneeTuck");
        timerMultiplier = 2f;
        timer = 0f;
    }

    /// <summary>
    /// StretchPike: straight knees, thighs near -130, upper arms -115, hands 25. Multiplier 2 gives
    /// about 0.5 s.
    /// </summary>
    void StretchPike()
    {
        SetCurrentRot();
        newrotFrontCalf = 0f;
        newrotbackCalf = 0f;

        newrotFrontFemur = -132f;
        newrotbackFemur = -129f;

        newrotbackFoot = -5f;
        newrotFrontFoot = -7f;

        newrotFrontHand = 25f;
        newrotBackHand = 25f;

        newrotFrontForeArm = 0f;
        newrotBackForearm = -0f;

        newrotBackUpperArm = -115f;
        newrotFrontUpperArm = -115f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = 10f;

        newrotMidBody = -20f;

        newrotLowerBody = -10f;
        Debug.Log("StretchPike");
        timerMultiplier = 2f;
        timer = 0f;
    }

    /// <summary>
    /// Viper: the legs differ (front knee 140 and thigh -90, back knee 45 and thigh -140), as do
    /// the upper arms (-60 and -135). Multiplier 2 gives about 0.5 s.
    /// </summary>
    void Viper()
    {
        SetCurrentRot();
        newrotFrontCalf = 140f;
        newrotbackCalf = 45f;

        newrotFrontFemur = -90f;
        newrotbackFemur = -140f;

        newrotbackFoot = -20f;
        newrotFrontFoot = 40f;

        newrotFrontHand = 15f;
        newrotBackHand = 15f;

        newrotFrontForeArm = 10f;
        newrotBackForearm = 10f;

        newrotBackUpperArm = -135f;
        newrotFrontUpperArm = -60f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = 30f;

        newrotMidBody = -30f;
        newrotLowerBody = -30f;

        Debug.Log("Viper");
        timerMultiplier = 2f;
        timer = 0f;
    }

    /// <summary>
    /// Bolt: the front leg is straight at thigh -140, the back knee bends to 135, and the upper
    /// arms go to 75 and 72. Multiplier 2 gives about 0.5 s.
    /// </summary>
    void Bolt()
    {
        SetCurrentRot();
        newrotFrontCalf = 0f;
        newrotbackCalf = 135f;

        newrotFrontFemur = -140f;
        newrotbackFemur = 10f;

        newrotbackFoot = 45f;
        newrotFrontFoot = 30f;

        newrotFrontHand = 0f;
        newrotBackHand = 0f;

        newrotFrontForeArm = -10f;
        newrotBackForearm = -10f;

        newrotBackUpperArm = 72f;
        newrotFrontUpperArm = 75f;

        if (rotFrontUpperArm <= -180)
        {
            rotFrontUpperArm += 360;
        }
        if (rotBackUpperArm <= -180)
        {
            rotBackUpperArm += 360;
        }
        newrotFrontUpperArm12 = rotFrontUpperArm + (newrotFrontUpperArm - rotFrontUpperArm) / 2f;
        newrotBackUpperArm12 = rotBackUpperArm + (newrotBackUpperArm - rotBackUpperArm) / 2f;

        newrotHead = -10f;

        newrotMidBody = 10f;
        newrotLowerBody = 10f;

        Debug.Log("Bolt");
        timerMultiplier = 2f;
        timer = 0f;
    }

    /// <summary>
    /// Tests only the chest body. If it sleeps, this wakes the thighs, calves, feet, torso, head,
    /// upper arms and forearms; the hand bodies are not included.
    /// </summary>
    public void WakeUp()
    {
        if (NeckChest.GetComponent<Rigidbody>().IsSleeping())
        {
            backFemur.gameObject.GetComponent<Rigidbody>().WakeUp();
            frontFemur.gameObject.GetComponent<Rigidbody>().WakeUp();

            backCalf.gameObject.GetComponent<Rigidbody>().WakeUp();
            frontCalf.gameObject.GetComponent<Rigidbody>().WakeUp();

            backFoot.gameObject.GetComponent<Rigidbody>().WakeUp();
            frontFoot.gameObject.GetComponent<Rigidbody>().WakeUp();

            NeckChest.gameObject.GetComponent<Rigidbody>().WakeUp();
            head.gameObject.GetComponent<Rigidbody>().WakeUp();
            midBody.gameObject.GetComponent<Rigidbody>().WakeUp();
            lowerBody.gameObject.GetComponent<Rigidbody>().WakeUp();

            backUpperarm.gameObject.GetComponent<Rigidbody>().WakeUp();
            frontUpperarm.gameObject.GetComponent<Rigidbody>().WakeUp();
            backForearm.gameObject.GetComponent<Rigidbody>().WakeUp();
            frontForearm.gameObject.GetComponent<Rigidbody>().WakeUp();

            backFoot.gameObject.GetComponent<Rigidbody>().WakeUp();
            frontFoot.gameObject.GetComponent<Rigidbody>().WakeUp();
        }
    }
}
