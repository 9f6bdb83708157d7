/*
 * Loads the scene at the given build index, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using com.quavovel.util;

public class switchScene : BMonoBehaviour{

	public  void switchscene(int num)
	{
		SceneManager.LoadScene (num);

	}
	

}
