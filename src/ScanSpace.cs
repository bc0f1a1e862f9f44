/*
 * Kills the player on entering or staying inside whenever the player is not on a transfer, so
 * stepping off inside is also caught.
 */
using UnityEngine;

public class ScanSpace : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") {
			PlayerManager player = other.GetComponent<PlayerManager>();
			if (!player.IsOnTransfer)
			{
				player.Godie();
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player") {
			PlayerManager player = other.GetComponent<PlayerManager>();
			if (!player.IsOnTransfer)
			{
				player.Godie();
			}
		}
	}
}
