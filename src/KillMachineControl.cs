/*
 * Counts NPCs and the player entering its trigger and kills every second one, flashing its
 * particle and projector effect for 0.25 s on each kill.
 */
using UnityEngine;
using System.Collections;

public class KillMachineControl : MonoBehaviour {

	private float PassCount=0;
	public Projector _Project;
	ParticleSystem _Ps;

	void Awake()
	{
		_Ps = GetComponentInChildren<ParticleSystem>();
		_Project = GetComponentInChildren<Projector>();
	}
	void Kill(GameObject victim)
	{
		StartCoroutine (EmitKillLight());
		if (victim.tag == "Player") {
			PlayerManager._Instance.Godie();
		} else if (victim.tag == "NPC") {
			victim.GetComponent<NPCControl>().Godie();
		}
	}

	IEnumerator EmitKillLight()
	{
		_Ps.Emit(1);
		_Project.enabled = true;
		yield return new WaitForSeconds (0.25f);
		_Project.enabled = false;
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "NPC" || other.tag == "Player") {
			PassCount+=1;
			// Example: the first entrant makes PassCount 1 and passes; the second makes it 2 and
			// dies.
			if (PassCount%2==0) {
				Kill(other.gameObject);
			}
		}
	}
}
