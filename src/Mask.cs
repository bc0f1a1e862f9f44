/*
 * Full-screen black Image that fades clear when the scene starts and fades to black on request,
 * with the duration taken from Config by the scene's build index. Callers set backFunc before
 * calling Black to run an action, such as a scene load, once the screen is fully opaque. _Instance
 * points to the most recent Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class Mask : MonoBehaviour {
	public static Mask _Instance;
	public delegate void Func();
	public Func backFunc;
	int SceneIndex=-1;
	void Awake()
	{
		_Instance = this;
		// The build index selects the Config fade time, so only scenes 0 to 3 have timings; any
		// other scene logs an error and skips the fade.
		SceneIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
	}

	void Start () {
		Transpare ();
	}

	public Mask GetInstance()
	{
		if (_Instance != this) 
		{
			_Instance = this;
		}
		return _Instance;
	}

	public void Black()
	{
		float time = Config.GetOutTimeFromSceneIndex (SceneIndex);
		if (time == -1) 
		{
			Debug.LogError("Time == -1");
			return;
		}
		StartCoroutine (ToBlack (time));
	}

	public void Black(float time)
	{
		if (time == -1) 
		{
			Debug.LogError("Time == -1");
			return;
		}
		StartCoroutine (ToBlack (time));
	}

	public void Transpare()
	{
		float time = Config.GetInTimeFromSceneIndex (SceneIndex);
		if (time == -1) 
		{
			Debug.LogError("Time == -1");
			return;
		}
		StartCoroutine (ToTrans (time));
	}

	IEnumerator ToBlack (float time)
	{
		// A time of zero or less skips straight to opaque.
		if (time>0)
		{
			float a = 0;
			while (a<=1)
			{
				GetComponent<Image>().color = new Color(0,0,0,a);
				a+=1/time * Time.deltaTime;
				yield return null;
			}
		}
		GetComponent<Image>().color = new Color(0,0,0,1);
		// backFunc runs once the screen is opaque, when one is set.
		if (backFunc != null) {
			backFunc.Invoke ();
		}
	}

	IEnumerator ToTrans(float time)
	{
		if (time>0)
		{
			float a = 1;
			while (a>0)
			{
				GetComponent<Image>().color = new Color(0,0,0,a);
				a-=1/time * Time.deltaTime;
				yield return null;
			}
		}
		GetComponent<Image>().color = new Color(0,0,0,0);
	}

}
