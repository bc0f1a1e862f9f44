/*
 * Player controller reached through _Instance. While IsOnTransfer, the player rides a parent
 * object and does not walk. Down drops the player onto Ground below and clears the flag; Up
 * reparents the player to TransferManager's GetAroundPlane result. Off transfer, the player keeps
 * to the Transfer surface and walks at Config's speed. Godie hides the player, plays effects, and
 * reloads build scene 1 after one second.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour {
	LayerMask mask;
	public static PlayerManager _Instance;
	public Transform _Transform;
	public SpriteRenderer _SpriteRenderer;
	public AudioSource[] ac;
	public bool isIdle = true;
	Rigidbody _rig;
	float speed = 100f;
	Animator _Animator;
	public ParticleSystem _Ps;
	public ParticleSystem _Shower;
	public bool IsOnTransfer=true;
	bool dead=false;
	public Vector3 Offect = new Vector3 (-0.5f, 0.75f, 0f);
	void Awake () {
		_Instance = this;
	}

	RaycastHit hitInfo;
	void Start(){
		speed = Config.GetPlayerSpeed();
		mask = 1<<LayerMask.NameToLayer("Transfer");
		_Animator=GetComponentInChildren<Animator>();
		_rig = GetComponent<Rigidbody> ();
	}

	void Update () {
		if (dead)
			return;
		_Animator.SetFloat ("V",Mathf.Abs(_rig.velocity.x));
		if (!IsOnTransfer)
		{
			// Holds the player 0.4 above a Transfer surface within 10 units below; with no surface
			// there, the frame ends before any input is read.
			if (Physics.Raycast (transform.position,Vector3.down, out hitInfo, 10,mask)) {
				transform.position = new Vector3(transform.position.x,hitInfo.point.y+0.4f,transform.position.z);
			}
			else return;
		}
		if (Input.GetKeyDown (KeyCode.UpArrow))
		{
			if (!IsOnTransfer)
			{
				if (TransferManager._Instance == null) {
					return;
				}
				Transform parent = TransferManager._Instance.GetAroundPlane(transform.position).transform;
				gameObject.transform.SetParent(parent);
				// A parent named "Npc(Clone)" uses the Offect offset; any other parent uses a
				// fixed offset.
				if (parent.gameObject.name!="Npc(Clone)") {
					transform.position = parent.transform.position + new Vector3 (-0.5f, -0.2f, 0);
				} else {
					transform.position = parent.transform.position + Offect;
				}
				IsOnTransfer=true;
			}
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow)&&IsOnTransfer)
		{
			RaycastHit hit;
			if (Physics.Raycast(new Vector3(transform.position.x,transform.position.y,-0.8f),Vector3.down,out hit))
			{
				if (hit.transform.tag == "Ground")
				{
					transform.position = hit.point+new Vector3(0,0.4f,0);
					transform.parent=null;
					IsOnTransfer = false;
				}
			}
		}
		// If neither arrow is held, velocity is zeroed, even while on a transfer.
		if (Input.GetKey(KeyCode.LeftArrow) )
		{
			_SpriteRenderer.flipX = true;
			if (!IsOnTransfer)
			{
				_rig.velocity = Vector3.left * speed ;
				if (ac.Length>=2 &&!ac[1].isPlaying)
				{
					ac[1].Play();
				}
			}
		}
		else if(Input.GetKey(KeyCode.RightArrow ))
		{
			_SpriteRenderer.flipX= false;
			if (!IsOnTransfer)
			{
				_rig.velocity = Vector3.right * speed ;
				if (ac!=null &&ac.Length>=2 && !ac[1].isPlaying)
				{
					ac[1].Play();
				}
			}
		}
		else _rig.velocity=Vector3.zero;
	}

	public void Godie()
	{
		_SpriteRenderer.enabled=false;
		_Ps.Emit (1);
		_Shower.transform.position = transform.position;
		_Shower.Play ();
		ac [0].Play ();
		gameObject.GetComponent<Collider> ().enabled = false;
		// dead stops Update, so no input moves the player during the wait before reload.
		dead = true;
		StartCoroutine (Reset ());
	}
	
	IEnumerator Reset ()
	{
		yield return new WaitForSeconds (1f);
		UnityEngine.SceneManagement.SceneManager.LoadScene (1);
	}
}
