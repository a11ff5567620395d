/*
 * Runs the startup checks before MainMenuScene. It opens an analytics session and shows only a
 * quit button if the genuine check fails or no expansion path is returned. Otherwise it loads the
 * menu when a main OBB is found, or shows the download and later buttons.
 */
using UnityEngine;

public class StartupChecks : MonoBehaviour {

	private const string GENUINE_CHECK_FAILED_EVENT="GENUINE_CHECK_FAILED_EVENT";
	private const string OBB_DOWNLOAD_EVENT="OBB_DOWNLOAD_EVENT";
	public UILabel messageLabel;
	public GameObject downloadButton,laterButton,quitButton;
	private string expPath;
	public string expansionSize="122 MB";

	void Start () {
		FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
		if (Application.genuineCheckAvailable && !Application.genuine){
			messageLabel.text="Genuine check failed. Please download again ...";
			quitButton.SetActive(true);
			FlurryAgent.Instance.logEvent(GENUINE_CHECK_FAILED_EVENT);
			return;
		}
		expPath=GooglePlayDownloader.GetExpansionFilePath();
		// A null path leaves expPath null, so every later CheckOBBPresent call in Update returns
		// false.
		if (expPath==null){
			messageLabel.text="External storage is not available!";
			quitButton.SetActive(true);
			return;
		}
			if (CheckOBBPresent()){
			Application.LoadLevel("MainMenuScene");
		}
		else{
			messageLabel.text="Additional data ("+expansionSize+") is required to play. Download Now ?";
			downloadButton.SetActive(true);
			laterButton.SetActive(true);
		}

	}

	/// <summary>
	/// True only when expPath is set and a main OBB path comes back for it.
	/// </summary>
	bool CheckOBBPresent(){
		if (expPath!=null){
			string main=GooglePlayDownloader.GetMainOBBPath(expPath);
			string patch=GooglePlayDownloader.GetPatchOBBPath(expPath);
			if (main!=null){
				return true;
			}
			return false;
		}
		return false;
	}
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			ApplicationExit();
		}
		// Polled every frame, so once StartDownload's fetch produces a main OBB, the menu loads
		// without further input.
		if (CheckOBBPresent()){
			Application.LoadLevel("MainMenuScene");
		}
	}
	public void StartDownload(){
		FlurryAgent.Instance.logEvent(OBB_DOWNLOAD_EVENT);
		GooglePlayDownloader.FetchOBB();
	}

	public void ApplicationExit(){
		FlurryAgent.Instance.onEndSession();
		Application.Quit();
	}
}
