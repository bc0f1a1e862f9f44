/*
 * PlayButton fades the screen to black through Mask, then loads build scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSenceManager : MonoBehaviour {

	public void PlayButton(){
		Mask._Instance.backFunc = new Mask.Func (LoadSence);
		Mask._Instance.Black ();
	}

	void LoadSence()
	{
		SceneManager.LoadScene (1);
	}
}
