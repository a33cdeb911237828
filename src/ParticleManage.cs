/*
 * Destroys its own GameObject on the first frame after Start in which the attached ParticleSystem
 * reports stopped.
 */
using UnityEngine;

public class ParticleManage : MonoBehaviour {

    private ParticleSystem particleSystems;

	void Start () {
        particleSystems = GetComponent<ParticleSystem>();
	}
	
	void Update () {
        bool isStopped =true;
        if(!particleSystems.isStopped)
        {
            isStopped = false;
        }
	    if(isStopped)
        {
            Destroy(gameObject);
        }
	}
}
