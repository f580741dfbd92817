/*
 * Runs the main menu: on start it restores the music and boss-voice toggles, adjusts buttons for
 * some publish channels, then handles button taps, the Escape key and a payment gate before
 * loading level 1 asynchronously. Every tap handler is ignored while the level is loading or while
 * the option or help panel is open, and plays a click only when music is on. The two 0/1 settings
 * are written to BillngTools on every change. Update drives the loading bar from the
 * AsyncOperation stored by the loading coroutine.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour
{
	public GameObject optionPanel;
	public GameObject infoPanel;
	public GameObject volumn;
	public GameObject bossVolumn;
	public GameObject startGameBtn;
	public GameObject moreGameBtn;
	
	public UIProgressBar progress;
	/// <summary>
	/// Set by startGameAsync and read by Update to drive the bar; it stays null until a start is
	/// accepted.
	/// </summary>
	public AsyncOperation progressValues;
	public static MainMenuController instance;
	
	private bool isLoadingGame = false;
	private bool isOptionShow = false;
	float sharp = 0.05f;	
	float warm = 0.005f;
	/// <summary>
	/// 0 or 1, with 1 meaning music on; it also gates every button click sound.
	/// </summary>
	private int volumeN;
	private int bossVolumeN;
	/// <summary>
	/// The option panel is shown or hidden by moving it between these two positions, not by
	/// deactivating it.
	/// </summary>
	Vector3 Close_Option_Panel=new Vector3(-28f, 0, -1.996642f);
	Vector3 Open_Option_Panel =new Vector3(-3.037411f, 0, -1.996642f);
	// Use this for initialization
	void Start ()
	{
		// The static instance is assigned here, so it is null for other scripts until Start has
		// run.
		instance = this;
		progress.Value = 0;
		
		loadOptions();
		MobclickAgent.onResume();
		channelDeal();

	}
	
	void channelDeal()
	{
		string channelName = Yodo1SDK.Yodo14GameBasic.GetPublishChannelName();
		if(channelName.Equals("unicom") || channelName.Equals("91"))
		{
			moreGameBtn.active = false;
			startGameBtn.transform.position = moreGameBtn.transform.position;
		}
	}
	
	void loadOptions()
	{
		string channel = string.Empty;
		channel = Yodo1SDK.Yodo14GameBasic.GetChannelName();
		bool volumeB = false;
		bool bossVolumeB = false;
		
		// On the cmcc channel both settings depend only on whether the SDK reports music
		// available; saved values are ignored.
		if (channel.Equals("cmcc"))
		{
			bool avaliableB = Yodo1SDK.Yodo14GameBasic.IsMusicAvailable();
			if (avaliableB)
			{
				volumeB = true;
				bossVolumeB = true;
			}
		}
		else
		{
			// A saved flag of 1 means settings were stored before, since saveOptionSet always
			// writes 1, so saved values are read and a live GameController's Volume and BossVoice
			// then override them; otherwise both start on.
			if (BillngTools.getIsNewGame() == 1)
			{
				if (BillngTools.getVolume() == 1)
				{
					volumeB = true;
				}
				
				if (GameController.instance)
				{
					if (GameController.instance.Volume > 0)
					{
						volumeB = true;
					}
					else
					{
						volumeB = false;
					}
				}
				
				if (BillngTools.getBossVolume() == 1)
				{
					bossVolumeB = true;
				}
				
				if (GameController.instance)
				{
					if (GameController.instance.BossVoice > 0)
					{
						bossVolumeB = true;
					}
					else
					{
						bossVolumeB = false;
					}
				}
				
			}
			else
			{
				volumeB = true;
				bossVolumeB = true;
				
			}
		}
		
		// Each result goes into its 0/1 field and its toggle button, then everything is saved, so
		// the flag above reads 1 on the next launch.
		if (volumeB)
		{
			volumeN = 1;
			volumn.GetComponent<UIStateToggleBtn>().SetToggleState("On");
		}
		else
		{
			volumeN = 0;
			volumn.GetComponent<UIStateToggleBtn>().SetToggleState("Off");
		}
		
		
		
		if (bossVolumeB)
		{
			bossVolumeN = 1;
			bossVolumn.GetComponent<UIStateToggleBtn>().SetToggleState("On");
		}
		else
		{
			bossVolumeN = 0;
			bossVolumn.GetComponent<UIStateToggleBtn>().SetToggleState("Off");
		}
		
		saveOptionSet();
	}
	
	public void saveOptionSet()
	{	
		BillngTools.setVolume(volumeN);
		BillngTools.setBossVolume(bossVolumeN);
		
		BillngTools.setIsNewGame(1);
	}
	
	/// <summary>
	/// Flips volumeN between 0 and 1 and persists it at once; any value other than 1 becomes 1.
	/// </summary>
	public void setVoice()
	{
		if (volumeN == 1)
		{
			volumeN = 0;	
		}	
		else
		{
			volumeN = 1;	
		}
		
		saveOptionSet();
		
	}
	
	
	public void setBossVoice()
	{
		if (bossVolumeN == 1)
		{
			bossVolumeN = 0;	
		}	
		else
		{
			bossVolumeN = 1;	
		}
		
		saveOptionSet();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape closes the open panel first, and only asks to exit when none is open; this
			// order matters because ExitGame does nothing while a panel is showing.
			if (isOptionShow)
			{
				closeOptionPanel();
				
			}
			else if (infoPanel.active)
			{
				closeHelpPanel();
			}
			else
			{
				ExitGame();
			}

			
			if (volumeN == 1)
			{
				GHUtility.PlaySound(Sound.soundButtonClick1);
			}
		}
		
		//UIProgressBar
		if (progressValues != null)
		{
			// Below 0.7 the bar mirrors real progress; between 0.7 and 1 it snaps to at least 0.7,
			// then grows 0.05 per frame and clamps at 0.9: 0.70, 0.75, 0.80, 0.85, then 0.9.
			if (progressValues.progress < 0.7f)
			{
				progress.Value = progressValues.progress;
			}
			else if (progressValues.progress < 1)
			{
				if (progress.Value < 0.7f)
				{
					progress.Value = 0.7f;
				}
				
				if (progress.Value + sharp < 0.9f)
				{
					progress.Value = progress.Value + sharp;
				}
				else
				{
					//Never reach 1.
					progress.Value = 0.9f;
				}
			}
		}
		
	}
	

	void closeHelpPanel()
	{
		infoPanel.SetActiveRecursively(false);
	}
	
	void closeOptionPanel()
	{
		optionPanel.transform.position = Close_Option_Panel;
		isOptionShow = false;
	}
	
	private IEnumerator startGameAsync()
	{
		// The operation is stored before yielding so Update can read its progress on the following
		// frames.
		progressValues = Application.LoadLevelAsync(1);
		yield return progressValues; 
	}
	
	public void StartGame()
	{
		if (isLoadingGame)
			return;
		if (isOptionShow || infoPanel.active)
			return;
		if (volumeN == 1)
		{
			GHUtility.PlaySound(Sound.soundButtonClick1);
		}
		
		bool isPaid = Yodo1SDK.Yodo14GameSmsPay.IsPaid(BillngTools.PRODUCT_Id_PAY_GATE);
		// Without a trial or prior payment, the gate purchase starts and this call ends;
		// payForGateCallBack calls StartGame again on success, where IsPaid is checked once more.
		if (!BillngTools.isTrialing() && !isPaid)
		{
			BillngTools.SetPayCallback(this, payForGateCallBack);
			BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_PAY_GATE);
			return;
		}
		
		// Set before the coroutine starts, so repeated taps and every other button are ignored
		// from here on.
		isLoadingGame = true;
		progress.transform.gameObject.SetActiveRecursively(true);
		
		StartCoroutine(startGameAsync());
	}
	
	public void OpenMoreGame()
	{
		if (isLoadingGame)
			return;
		if (isOptionShow || infoPanel.active)
			return;
		if (volumeN == 1)
		{
			GHUtility.PlaySound(Sound.soundButtonClick1);
		}

		string channelName = Yodo1SDK.Yodo14GameBasic.GetPublishChannelName();
		// telecom uses the SDK's more-games page; other channels open a web page instead.
		if(channelName.Equals("telecom"))
		{
			Yodo1SDK.Yodo14GameCommunity.ShowMoreGamesPage();
		}
		else
		{
			Application.OpenURL("http://g.10086.cn/e/action/middle");
		}
	}
	
	public void OpenOptionPanel()
	{
		if (isLoadingGame)
			return;
		if (isOptionShow || infoPanel.active)
			return;
		if (volumeN == 1)
		{
			GHUtility.PlaySound(Sound.soundButtonClick1);
		}
		optionPanel.transform.position = Open_Option_Panel;
		isOptionShow = true;
	}
	
	public void OpenHelpPanel()
	{
		if (isLoadingGame)
			return;
		if (isOptionShow || infoPanel.active)
			return;
		if (volumeN == 1)
		{
			GHUtility.PlaySound(Sound.soundButtonClick1);
		}
		infoPanel.SetActiveRecursively(true);
	}
	
	public void ExitGame()
	{
		if (isLoadingGame)
			return;
		if (isOptionShow || infoPanel.active)
			return;
		if (volumeN == 1)
		{
			GHUtility.PlaySound(Sound.soundButtonClick1);
		}
		// The callback is registered before asking the SDK to exit, because the player's answer
		// arrives only through exitGameDeal.
		Yodo1SDK.Yodo14GameBasic.SetExitGameCallback(this, exitGameDeal);
		Yodo1SDK.Yodo14GameBasic.ExitGame();
	}
	
	public void exitGameDeal(string s)
	{
		Debug.Log("exit game>>>>>>>>");
		// Play time is saved whether or not the player confirms the exit.
		BillngTools.saveTotalPlayTime();
		
		Yodo1SDK.Yodo14GameBasic.ExitGameCallbackParams param = new Yodo1SDK.Yodo14GameBasic.ExitGameCallbackParams(s);
		// Only a Yes answer quits, and GameController gets its quit handling first when it exists.
		if (param.result == Yodo1SDK.Yodo14GameBasic.ExitGameCallbackParams.Result.Yes)
		{
			if (GameController.instance)
			{
				GameController.instance.OnApplicationQuit();
				
				Debug.Log("======exitGameDeal Application.Quit");
			}
		
			Application.Quit();
		}
	}
	
	public void payForGateCallBack(string message)
	{	
		Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams param = new Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams(message);
		if (param.result == Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams.Result.Succeed)
		{
			// A successful gate payment sets the menu coin count to 1000 and runs StartGame again.
			BillngTools.mainmenuCoins = 1000f;
			StartGame();
		}
	}
	
	/// <summary>
	/// Pairs with the onResume call made in Start.
	/// </summary>
	void OnApplicationQuit()
	{
		MobclickAgent.onPause();
	}
	
}
