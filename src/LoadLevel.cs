/*
 * Drives a loading screen: it starts the level named in the "loadlevel" preference in the
 * background, holds back activation, and shows a timed percentage. When the count reaches 100 it
 * shows a start button whose StartGame lets the scene switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour {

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

	void Start()
	{
		Time.timeScale = 1;

		Title1.text = ""+Lang.mess["progress_load_game"];
		Title2.text = ""+Lang.mess["gamename"];
		EndTextProgress.text = ""+Lang.mess["pleasetouchscreen"];

		AsOp = Application.LoadLevelAsync(PlayerPrefs.GetString("loadlevel"));
		// Keeps the loaded scene from replacing this one until StartGame is called.
		AsOp.allowSceneActivation = false;
	}

	public void StartGame ()
	{
		AsOp.allowSceneActivation = true;
	}
	void Update () 
	{

		timer += Time.deltaTime;

		// Every 0.05 s the hint text's alpha steps by 10, bouncing between about 45 and 245.
		if (timer >= 0.05f)
		{
			timer = 0;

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

		// The percentage counts time only, not real load progress: 25 per second reaches 100 after
		// about 4 seconds.
		if (loading_progress <= 100)
		{
			loading_progress += Time.deltaTime * 25;
			Round_load = Mathf.RoundToInt (loading_progress);
		}
		if (Round_load >= 100) {
			StartGameButton.gameObject.SetActive (true);
			Progress.gameObject.SetActive (false);
		}


		if (AsOp != null) {
			ProgressImage.fillAmount = loading_progress / 100;
			Progress.text = "" + Round_load + "%";
		}


	}
}
