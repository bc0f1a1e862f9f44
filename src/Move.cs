/*
 * Once Play is called, this walks toward End, then fades the Logo sprite in, holds it, and fades
 * it out. It then has Mask fade to black over 3 s, fades in the Zimu image, and scrolls it up
 * until bottom reaches top. After a hold it fades the image and all audio, then loads build scene
 * 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Move : MonoBehaviour {

	public Vector3 End;
	public SpriteRenderer Logo;
	public GameObject Zimu;
	public Transform bottom,top;
	AudioSource[] As;

	void Awake(){
		As = FindObjectsOfType<AudioSource> ();
	}

	public void Play(){
		StartCoroutine (_move ());
	}

	IEnumerator _move()
	{
		// The walk stops within squared distance 0.1 of End and does not snap onto it.
		while ((End-transform.position).sqrMagnitude>0.1f) {
			GetComponentInChildren<Animator>().SetFloat("V",5);
			transform.position+=(End-transform.position).normalized*Time.deltaTime*Config.GetAnotherSpeed();
			yield return null;
		}
		GetComponentInChildren<Animator>().SetFloat("V",0);
		float a = 0;
		while (a<1) {
			a+=1/Config.GetLogoInTime()*Time.deltaTime;
			Logo.color = new Color(0,0,0,a);
			yield return null;
		}
		Logo.color = new Color(0,0,0,1);
		yield return new WaitForSeconds (Config.GetLogoStayTime());
		while (a>0) {
			a-=1/Config.GetLogoOutTime()*Time.deltaTime;
			Logo.color = new Color(0,0,0,a);
			yield return null;
		}
		Logo.color = new Color(0,0,0,0);
		Mask._Instance.Black (3);
		yield return new WaitForSeconds (3f);
		a = 0;
		while (a<1) {
			a+=1/Config.GetZimuInTime()*Time.deltaTime;
			Zimu.GetComponent<Image>().color = new Color(1,1,1,a);
			yield return null;
		}
		Zimu.GetComponent<Image>().color = new Color(1,1,1,a);
		while (bottom.position.y<top.position.y) {
			// Rises at GetZimuSpeed times 20 units per second; the loop ends only once bottom
			// reaches top's height.
			Zimu.transform.position+=Vector3.up*Config.GetZimuSpeed()*Time.deltaTime*20;
			yield return null;
		}
		yield return new WaitForSeconds (Config.GetZimuStayTime());
		a = 1;
		while (a>0) {
			a-=1/Config.GetZimuOutTime()*Time.deltaTime;
			foreach (var item in As) {
				item.volume*=a;
			}
			Zimu.GetComponent<Image>().color = new Color(1,1,1,a);
			yield return null;		
		}
		Zimu.GetComponent<Image>().color = new Color(1,1,1,a);
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
	}
}
