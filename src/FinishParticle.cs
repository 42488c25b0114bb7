/*
 * SetParticle resizes the particle system tagged FinishSparkleMaster to this object's shape box
 * and scales its emission rate in proportion to box width.
 */
using UnityEngine;

public class FinishParticle : MonoBehaviour {

	public ParticleSystem particle;
	public ParticleSystem MasterParticle;
	public Vector3 MasterBox;
	public float MasterRate;

	public Vector3 ParticleBox;
	public ParticleSystem.EmissionModule MasterEMOD, particleEMOD;
	public ParticleSystem.ShapeModule MasterSMOD, particleSMOD;
	public ParticleSystem.MinMaxCurve particleRate;

	// Use this for initialization
	void Start () {


	}

	// Update is called once per frame
	void Update () {

	}



	void SetParticle () {

		MasterParticle = GameObject.FindGameObjectWithTag ("FinishSparkleMaster").GetComponent<ParticleSystem> ();
		particle = gameObject.GetComponent<ParticleSystem> ();

		ParticleBox = particle.shape.box;

		// From here on, particle refers to the master system, so the module edits below change the
		// master, not this object.
		particle = MasterParticle;
		particleEMOD = particle.emission;
		particleRate = particleEMOD.rate;
		particleSMOD = particle.shape;

		// Keeps emission per unit width: a 10-wide box with master rate 50 over a 20-wide master
		// box gives 25.
		particleRate.constantMax = ParticleBox.x * MasterParticle.emission.rate.constantMax / MasterParticle.shape.box.x;
		particleRate.constantMin = ParticleBox.x * MasterParticle.emission.rate.constantMax / MasterParticle.shape.box.x;
		particleEMOD.rate = particleRate;
		particleSMOD.box = ParticleBox;
	}
}
