/*
 * A missile that caches its child "Model", its SphereMovement and a child ParticleSystem in Awake.
 * Enabling it restarts the movement, shows the model and plays the particles; StopEffects clears
 * the particles and hides the model until the next enable.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
 

	public Transform target;
	public float speed = 30f;
	Transform model ;

	ParticleSystem particle ;
	SphereMovement sphereMovement;

	void Awake() {
		model = transform.FindChild("Model");
		sphereMovement = GetComponent<SphereMovement> ();
		particle = GetComponentInChildren<ParticleSystem> ();

	}

	void OnEnable(){
		sphereMovement.enabled = true;
		model.gameObject.SetActive(true);
		if (particle) {
			particle.Play ();
		}
	}
	void OnDisable(){
		if (particle) {
			particle.Stop ();
		}
	}


	void Update() {
		
	}

	public void StopEffects() {
		if (particle) {
			particle.Clear ();
			particle.Stop ();
		}
		model.gameObject.SetActive (false);
	}
}
