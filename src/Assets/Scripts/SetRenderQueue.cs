/*
 * Gives the renderer its own copy of its material with a custom render queue, and destroys that
 * copy on destroy.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {


	public int renderQueue = 3000;
	Material mMat;

	void Start ()
	{
		Renderer ren = GetComponent<Renderer>();
		if (ren == null)
		{
			ParticleSystem ps = GetComponent<ParticleSystem>();
			if (ps != null) ren = ps.GetComponent<Renderer>();
		}
		if (ren != null)
		{
			mMat = new Material(ren.sharedMaterial);
			mMat.renderQueue = renderQueue;
			ren.material = mMat;
		}
	}

	void OnDestroy ()
	{
		// Materials created with new are not freed along with the object.
		if (mMat != null) Destroy(mMat);
	}
}
