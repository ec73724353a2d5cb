/*
 * Loading screen whose bar tracks real async progress. The first Update starts a coroutine that
 * begins loading the level named in the "loadlevel" preference with activation held back. That
 * coroutine updates the bar and shows the start button near completion. StartGame then lets the
 * scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LoadLevelisRealLoad : MonoBehaviour {

	AsyncOperation AsOp;
	float loading_progress;
	int Round_load;
	public Text Progress, EndTextProgress;
	public Button StartGameButton;
	public Image ProgressImage;
	float timer =0;
	public Text Title1,Title2;

	bool transperent = true;
	int transperent_value = 255;

	private bool isLoading;
	private AsyncOperation async;

	IEnumerator _Start()
	{
		Title1.text = ""+Lang.mess["progress_load_game"];
		Title2.text = ""+Lang.mess["gamename"];
		EndTextProgress.text = ""+Lang.mess["pleasetouchscreen"];

		async = Application.LoadLevelAsync(PlayerPrefs.GetString("loadlevel"));
		async.allowSceneActivation = false;
		while(!async.isDone)
		{
			// Unity stops progress at 0.9 while activation is held back, so scaling by 1.1111 maps
			// 0.9 to roughly a full bar and to about 100%.
			ProgressImage.fillAmount = async.progress*1.1111f;
			Progress.text = ""+async.progress*111.1111f+"%";
			// At 0.9 this gives about 100, so the button appears once loading pauses for
			// activation.
			if(async.progress*111.1111f >= 99)
			{
				StartGameButton.gameObject.SetActive(true);
				Progress.gameObject.SetActive(false);
			}
			yield return null;
		}
		yield return async;
	}

	public void StartGame ()
	{
		async.allowSceneActivation = true;
	}

	void Update () 
	{
		// The flag makes sure the coroutine starts only on the first frame.
		if(!isLoading)
		{
			isLoading = true;
			StartCoroutine("_Start");
		}
	
		timer += Time.deltaTime;
	
		if (timer >= 0.05f)
		{
			timer = 0;
			
			// Same pulse as the simulated loader: alpha steps by 10 every 0.05 s between about 45
			// and 245.
			if (transperent) 
			{
				transperent_value -= 10;
				if (transperent_value < 50)
					transperent = false;
				EndTextProgress.color = new Color32 (255, 255, 255, (byte)transperent_value);
			}
			else
			{
				transperent_value += 10;
				if (transperent_value > 240)
					transperent = true;
				EndTextProgress.color = new Color32 (255, 255, 255, (byte)transperent_value);
			}
			
		}
		  
	}
}
