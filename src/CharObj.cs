/*
 * A singleton that shows exactly one of three character models (live, win or lose) by activating
 * it and deactivating the other two.
 */
using UnityEngine;

public class CharObj : MonoBehaviour {
	public static CharObj Instance;
	public GameObject LiveModel,WinModel,LoseModel;

	void Awake(){
		Instance = this;
	}

	public void SetLose(){
		LiveModel.SetActive (false);
		WinModel.SetActive (false);
		LoseModel.SetActive (true);
	}
	public void SetLive(){
		LiveModel.SetActive (true);
		WinModel.SetActive (false);
		LoseModel.SetActive (false);
	}

	public void SetWin(){
		LiveModel.SetActive (false);
		WinModel.SetActive (true);
		LoseModel.SetActive (false);
	}
}
