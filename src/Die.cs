using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Die : MonoBehaviour {

	public Jump jumpScript;
	public Game gameScript;
	public Camera1 cameraScript;
	public ParticleSystem blood;
	public ParticleSystem bloodprefab;
	public ParticleSystem hitrays;
	public ParticleSystem hitraysprefab;
	public Text HitStrength;
	public Sounds soundsScript;
	
	// Use this for initialization
	void Start () {
		jumpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Jump>();
		cameraScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera1> ();
		bloodprefab = GameObject.FindGameObjectWithTag ("BloodParticle").GetComponent<ParticleSystem> ();
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Thresholds on relative speed: above 3 plays a sound, above 5 spawns blood and hit rays,
	/// above 8 shakes while crashing, above 9 grunts.
	/// </summary>
	void OnCollisionEnter(Collision col) {


		// The fields may still be unset here, so each is looked up by tag on first use.
		if (gameScript == null) {
			gameScript = GameObject.FindGameObjectWithTag ("_manager").GetComponent<Game> ();
		}

		if (jumpScript == null) {
			jumpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Jump>();
		}

		if (cameraScript == null) {
			cameraScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera1> ();
		}

		//THIS BLOCK OF CODE IS USED TO MAKE THE CAMERA SHAKE WHENEVER PLAYER CRASHES or FALLS

		if(col.relativeVelocity.magnitude>8 && jumpScript.isCrashing){
			// Shake strength is the relative velocity divided by 60 per axis, so a hit of
			// (0,-12,0) shakes 0.2 on y.
			cameraScript.gameObject.transform.parent.DOShakePosition(1, col.relativeVelocity / 60, 12, 45);
		}

		//PLAY THIS CODE WHEN PLAYER CRASHES
		if (!(jumpScript.isLanding || jumpScript.isCrashing) && jumpScript.step != 0) {

			// The first hit after the first step, while neither landing nor crashing, counts as a
			// crash.
			if (gameScript == null) {
				gameScript = GameObject.FindGameObjectWithTag ("_manager").GetComponent<Game> ();
			}

			if (gameScript.gameMode == Game.TypeOfGame.Arcade ){
				gameScript.MoveHealth (col.relativeVelocity.magnitude, gameObject.name);}
			
			gameScript.EnableButtons ();
			gameScript.Measure = false;
			gameScript.countScore = false;
			gameScript.scoreLabel.text = string.Empty;
			gameScript.startCoRoutinekilltext ();
			gameScript.adEvents++;

			Debug.Log ("AdEvents " + gameScript.adEvents);

			// A crash counter kept across sessions that starts from 0.
			PlayerPrefs.SetInt ("Flops", PlayerPrefs.GetInt ("Flops", 0) + 1);

			cameraScript.gameObject.transform.parent.DOShakePosition(1, col.relativeVelocity / 60, 12, 45);
				
			jumpScript.isReadyToJump = false;
			// Setting this keeps later hits out of the crash block above.
			jumpScript.isCrashing = true;
			cameraScript.isCrashing = true;
			jumpScript.Die();
				
				
		}

		//THIS IS USED TO DO DAMAGE TO PLAYER WHEN PLAYER IS ON FALLING STATE
		else if(col.relativeVelocity.magnitude>5 && jumpScript.isCrashing && gameScript.gameMode == Game.TypeOfGame.Arcade){
			gameScript.MoveHealth (col.relativeVelocity.magnitude, gameObject.name);
		}
					
		// Index 0 needs at least one contact point.
		ContactPoint contact = col.contacts[0];
		//THIS BLOCK OF CODE INSTANTIATES BLOOD PARTICLE WEN DROPPED OF HIGHER VELOCITY
		if (col.relativeVelocity.magnitude > 5) {

			if (bloodprefab == null) {
				bloodprefab = GameObject.FindGameObjectWithTag("BloodParticle").GetComponent<ParticleSystem> ();
			}	
			
			blood = Instantiate(bloodprefab, new Vector3(contact.point.x, contact.point.y, contact.point.z -0.1f), Quaternion.identity);
			// Blood is parented to this body part so it follows the body, and it is not destroyed
			// here.
			blood.transform.parent = gameObject.transform;
			// A hit at speed 20 gives start speed 1 and emits 20 particles.
			blood.startSpeed = col.relativeVelocity.magnitude / 20;
			blood.Emit(Mathf.RoundToInt(col.relativeVelocity.magnitude));

			Debug.Log(col.relativeVelocity.magnitude + " hit " + gameObject.name);
			
		}

		//THIS BLOCK OF CODE INSTANTIATES HIT RAY PARTICLE, represents hit shockwave
		if (col.relativeVelocity.magnitude > 5) {
			
			if (hitraysprefab == null) {
				hitraysprefab = GameObject.FindGameObjectWithTag("HitRayParticle").GetComponent<ParticleSystem> ();
			}	
			
			hitrays = Instantiate(hitraysprefab, new Vector3(contact.point.x, contact.point.y, contact.point.z -0.2f), Quaternion.identity);
			hitrays.Play ();
			// Each hit makes a new hit ray copy, which is removed after 2 seconds.
			Destroy (hitrays.gameObject, 2);
		}

		//THIS BLOCK OF CODE INSTANTIATES SOUND WHEN COLLIDED
		if (col.relativeVelocity.magnitude > 3) {

			if (soundsScript == null) {
				soundsScript = GameObject.FindGameObjectWithTag("Audio1").GetComponent<Sounds> ();
			}	

			soundsScript.HitAudio(col);

			if (col.relativeVelocity.magnitude > 9) {
				soundsScript.GruntAudio(col);
			}
		}


	}

	void OnCollisionStay(Collision col) {



	}
}
