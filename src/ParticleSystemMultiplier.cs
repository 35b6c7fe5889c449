/*
 * Once at Start, scales each particle system on this object and its children by multiplier, then
 * restarts it.
 */
using UnityEngine;

public class ParticleSystemMultiplier : MonoBehaviour
{
	public float multiplier = 1f;

	void Start()
	{
		var systems = GetComponentsInChildren<ParticleSystem>();
		foreach (var system in systems)
		{
			system.startSize *= multiplier;
			system.startSpeed *= multiplier;
			// Lifetime scales by the midpoint of multiplier and 1, so a multiplier of 3 gives 2.
			system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
			system.Clear();
			system.Play();
		}
	}

}
