using UnityEngine;

/// <summary>
/// Date: 7/31/15
/// Class Name:StarsParticlesScript
/// Description: Script applied to a GameObject and responsible for instantiating stars particle prefabs on achievements
/// </summary>
public class StarsParticlesScript : MonoBehaviour {

	public void emitParticles ()//this method emits stars particles on this game object.
	{	
		Debug.Log("emitParticles");
					// Spawned as a child, so the stars follow this object. GameManager.instance
					// must already be set.
					NGUITools.AddChild (gameObject, GameManager.instance.starsParticlePrfab);
	}
}
