/*
 * When the player stays in its trigger, this disables the player's control and carries the player
 * to Point. After Config's delay it fades to black and turns down all audio, then loads build
 * scene 2. IsMove keeps this sequence from starting twice. NPCs that enter are deplaned and
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class Elevator : MonoBehaviour {
	public Transform Point;
	public AudioSource ac;
	GameObject player;
	public GameObject Timer;
	bool IsMove;
	AudioSource[] As;
	public FlashLight _FlashLight;

	void Start(){
		As = FindObjectsOfType<AudioSource> ();
	}

	void OnTriggerStay (Collider other ){
		if (other.tag == "Player" && !IsMove) {
			Timer.SetActive(false);
			player = other.gameObject;
			// Parenting carries the player along with the elevator.
			player.transform.SetParent(gameObject.transform);
			player.GetComponent<PlayerManager>().enabled=false;
			player.GetComponentInChildren<Animator>().SetFloat("V",0);
			StartCoroutine(Move(Point.position));
			StartCoroutine(Load());
			_FlashLight.StopLight();
			if (!ac.isPlaying) {
				ac.Play();
			}
			IsMove=true;
		}

		if (other.tag == "NPC") {
			Destroy(other.gameObject,5f);
		}
	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "NPC") {
			TransferManager._Instance.DePlane(other.gameObject);
			Destroy(other.gameObject,2f);
		}
	}

	IEnumerator Move(Vector3 point)
	{
		while ((point-transform.position).sqrMagnitude>0.001f)
		{
			// Moves at GetElevatorSpeed units per second, stops within squared distance 0.001,
			// then snaps exactly onto the point.
			transform.position +=(point-transform.position).normalized*Time.deltaTime*Config.GetElevatorSpeed();
			yield return null;
		}
		transform.position = point;
	}

	IEnumerator Load()
	{
		yield return new WaitForSeconds(Config.GetDelayTime());
		// LoadLevel is handed to Mask, so the scene loads only after the fade to black finishes.
		Mask._Instance.backFunc =new Mask.Func(LoadLevel);
		Mask._Instance.Black();
		StartCoroutine (SoundOut ());
	}
	IEnumerator SoundOut(){
		float i = 1;
		while (i>0)
		{
			i-=i/Config.GetOutTimeFromSceneIndex(1)*Time.deltaTime*0.1f;
			foreach (var item in As) {
				item.volume*=i;
			}
			yield return null;
		}
		foreach (var item in As) {
			item.volume=0;
		}
	}
	void LoadLevel()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene (2);
	}
}
