/*
 * Drives the settings screen, which switches between a player profile view and a friend-graph view
 * by destroying one prefab and instantiating the other under this object. OnEnable picks the view
 * from the static isOpenGraphView flag and subscribes handlers to PlaygieController's async
 * callbacks and the Android image chooser events, and OnDisable removes them and clears the flag.
 * Fetches of the player's own icon and display name raise a temporary cover and increment
 * updateCount, and each fetch callback decrements it, removing the cover at zero. Fetched or
 * picked images pass through getTexture, which resizes them and fits them into IconBase, and
 * fixedPlaygieSetting sends any changed name or icon.
 */
using UnityEngine;
using System;
using JsonFx.Json;
using System.Collections.Generic;

public class SettingManager : MonoBehaviour {
	
	/// <summary>
	/// setContents builds the profile editor for PLAYER and the graph view for any other value.
	/// </summary>
	public enum SETTING_MODE {PLAYER, GRAPH}
	public SETTING_MODE nowSettingMode;

	private bool isFirstBuild = true;
	
	/// <summary>
	/// Holds the first icon texture shown; getTexture only fills it while it is null, and
	/// resetSetting clears it so the icon is treated as never loaded.
	/// </summary>
	private Texture2D playgieIcon;
	/// <summary>
	/// Holds the last name passed to getDisplayName; while it is null, setContents starts a fetch
	/// of the display name.
	/// </summary>
	private string playgieName;
	
	/// <summary>
	/// Serves as both a PlayerPrefs key and an alert key: OnEnable shows this alert when the stored
	/// int is 1 and then resets it to 0, and the chooser handlers also reset it to 0.
	/// </summary>
	public static string CHECK_IMAGE_PICK_SUCCESSFUL = "CheckImage_Pick_Successful";
	
	private const string NO_NAME_ALERT_KEY = "FirstVisitSettingAfterPlaygie";
	
	/// <summary>
	/// Static, so other code can choose the graph view before this object is enabled; OnDisable
	/// sets it back to false.
	/// </summary>
	public static bool isOpenGraphView = false;

	/// <summary>
	/// getTexture sets this whenever it places a texture in IconBase, and the code that loads the
	/// server icon clears it right after, so fixedPlaygieSetting only uploads an image the user
	/// picked.
	/// </summary>
	private bool isTextureChange = false;
	
	private string imageFilePath;
	
	/// <summary>
	/// Counts the outstanding icon and name fetches that are under the temporary cover.
	/// </summary>
	private int updateCount = 0;
	/// <summary>
	/// Handles the display-name fetch callback. For example, when setContents starts both fetches,
	/// updateCount is 2: the first callback takes it to 1 and keeps the cover, and the second takes
	/// it to 0 and removes the cover. An empty name shows the first-visit alert again, and a name
	/// that differs from the PlayerPrefs name is also sent through ConnectionManager.
	/// </summary>
	public void getDisplayName(string name)
	{
		updateCount --;
		if(updateCount <= 0)
		{
			PlaygieController.removeTempCover();
		}
		
		if(name.Equals(string.Empty))
		{
			GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showAlertMessage(NO_NAME_ALERT_KEY);
		}
		InputString inputString = GameObject.Find("PlayerName").GetComponent<InputString>();
		
		playgieName = name;
		if(!playgieName.Equals(inputString.getPrayerPrefsName()))
		{
			GameObject.Find("Connection").GetComponent<ConnectionManager>().ConnectionToSendName(name);
		}
		
		// Runs in every case, so the input field shows the fetched name even when nothing was
		// sent.
		inputString.resetWord(playgieName);
	}
	
	void setContents()
	{
		if(nowSettingMode == SETTING_MODE.PLAYER)
		{
			// Resets the counter each time the player view is built, so it only reflects the
			// fetches started below.
			updateCount = 0;
			
			// Only one view exists at a time, so the other one is destroyed before this one is
			// found or created.
			if(GameObject.Find("GraphSetting"))
			{
				Destroy(GameObject.Find("GraphSetting"));
			}
			
			GameObject playerSetting = GameObject.Find("PlayerSetting");
			if(playerSetting == null)
			{
				playerSetting = Instantiate(Resources.Load("Prefabs/Setting/PlayerSetting") as GameObject) as GameObject;
				playerSetting.name = "PlayerSetting";
				
				playerSetting.transform.parent = gameObject.transform;
			}
			if(PlaygieController.isLoggedinMember())
			{
				// A cached icon is shown at once. Otherwise a forced fetch starts, but only if no
				// icon has been kept yet, and setFirstPlaygieIcon completes it.
				if(PlaygieController.checkIcon(PlaygieController.getMyPlaygieId()))
				{
					Texture2D iconTexture = PlaygieController.getIconTexture(PlaygieController.getMyPlaygieId());
					getTexture(iconTexture);
					playgieIcon = iconTexture;
				}
				else if(playgieIcon == null)
				{
					PlaygieController.asyncFetchIconForcibly(PlaygieController.getMyPlaygieId());
					updateCount ++;
					PlaygieController.addTempCover();
				}
				
				// getTexture above marks the texture as changed, but the server icon is not a user
				// edit, so the flag is cleared.
				isTextureChange = false;
				if(playgieName == null)
				{
					PlaygieController.asyncFetchDisplayName(PlaygieController.getMyPlaygieId());
					updateCount ++;
					PlaygieController.addTempCover();
				}
				
				playerSetting.transform.Find("RightArrow").renderer.enabled = true;
				if(GameObject.Find("RegisterPlaygieButton") != null)
				{
					Destroy(GameObject.Find("RegisterPlaygieButton"));
				}
			}
			else
			{
				// Guests see no arrow and see the register button instead, which the member branch
				// destroys.
				playerSetting.transform.Find("RightArrow").renderer.enabled = false;
				GameObject.Find("RegisterPlaygieButton").renderer.enabled = true;
			}
		}
		else
		{
			if(GameObject.Find("PlayerSetting"))
			{
				Destroy(GameObject.Find("PlayerSetting"));
			}
			
			GameObject graphSetting = GameObject.Find("GraphSetting");
			if(graphSetting == null)
			{
				graphSetting = Instantiate(Resources.Load("Prefabs/Setting/GraphSetting") as GameObject) as GameObject;
				graphSetting.name = "GraphSetting";
				
				graphSetting.transform.parent = gameObject.transform;
			}
			resetList();
		}
	}
	
	void resetList()
	{
		if(nowSettingMode == SETTING_MODE.PLAYER)
		{
			return;
		}
		
		// A new FriendList is added under GraphSetting each time the graph view is built.
		GameObject friendList = Instantiate(Resources.Load("Prefabs/Setting/FriendList") as GameObject) as GameObject;
		friendList.name = "friendList";
		
		friendList.transform.parent = GameObject.Find("GraphSetting").transform;
	}
	
	public void setPlayerSettingView()
	{
		nowSettingMode = SETTING_MODE.PLAYER;
		
		setContents();
	}
	
	public void setGraphSettingView()
	{
		nowSettingMode = SETTING_MODE.GRAPH;
		
		setContents();
		
		setGraphViewButtons();
		
		if(PlaygieController.hasBindedFacebook() && !PlaygieController.isFacebookSessionActive())
		{
			PlaygieController.alertMessage("FacebookSessionNotActive");
		}
	}
	
	public void getPasswordChangeCode()
	{
		GameObject.Find ("PlaygieController").GetComponent<PlaygieAlertManager>().showAlertMessage("GetPasswordChangeCode");
	}

	void setGraphViewButtons()
	{
		if(nowSettingMode == SETTING_MODE.PLAYER)
		{
			return;
		}
		
		setSyncButton();
		
		// Twitter binding takes precedence: when both services are bound, only the synced phone
		// button shows. When neither is bound, both unsynced buttons show.
		if(PlaygieController.hasBindedTwitter())
		{
			GameObject.Find("SyncPhone").renderer.material.mainTexture = Instantiate(Resources.Load("Textures/Setting/graph/TextureButtonSettingSyncedPhone")) as Texture;
			GameObject.Find("SyncPhone").renderer.enabled = true;
			GameObject.Find("SyncFacebook").renderer.enabled = false;
		}
		else if(PlaygieController.hasBindedFacebook())
		{
			GameObject.Find("SyncFacebook").renderer.material.mainTexture = Instantiate(Resources.Load("Textures/Setting/graph/TextureButtonSettingSyncedFacebook")) as Texture;
			GameObject.Find("SyncFacebook").renderer.enabled = true;
			GameObject.Find("SyncPhone").renderer.enabled = false;
		}
		else
		{
			GameObject.Find("SyncPhone").renderer.material.mainTexture = Instantiate(Resources.Load("Textures/Setting/graph/TextureButtonSettingSyncPhone")) as Texture;
			GameObject.Find("SyncFacebook").renderer.material.mainTexture = Instantiate(Resources.Load("Textures/Setting/graph/TextureButtonSettingSyncFacebook")) as Texture;
			GameObject.Find("SyncFacebook").renderer.enabled = true;
			GameObject.Find("SyncPhone").renderer.enabled = true;
		}
	}
	
	public void setSyncButton()
	{
		if(nowSettingMode == SETTING_MODE.PLAYER)
		{
			return;
		}
		
		// The texture shows whether a graph diff update is in progress. This method is also the
		// asyncUpdateGraphDiffCallback handler, so the texture is refreshed when that update
		// reports back.
		if(PlaygieController.isAsyncingUpdateGraphDiff())
		{
			GameObject.Find("ResyncFriend").renderer.material.mainTexture = Instantiate (Resources.Load("Textures/Setting/graph/TextureButtonSettingDuringSync")) as Texture;
		}
		else
		{
			GameObject.Find("ResyncFriend").renderer.material.mainTexture = Instantiate (Resources.Load("Textures/Setting/graph/TextureButtonSettingResync")) as Texture;
		}
	}
	
	void OnEnable()
	{
		// Nothing is set up before boot has finished, so in that case neither the view nor any
		// subscription exists.
		if(!Status.isBootFinished)
		{
			return;
		}
		
		if(!isOpenGraphView)
		{
			setPlayerSettingView();
			
			if(PlayerPrefs.GetInt(CHECK_IMAGE_PICK_SUCCESSFUL, 0) == 1)
			{
				PlayerPrefs.SetInt(CHECK_IMAGE_PICK_SUCCESSFUL, 0);
				GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showAlertMessage(CHECK_IMAGE_PICK_SUCCESSFUL);
			}
		}
		else
		{
			setGraphSettingView();
		}
		
		// Only logged-in members subscribe here, and OnDisable removes the same handlers under the
		// same check.
		if(PlaygieController.isLoggedinMember())
		{
			PlaygieController.asyncFetchIconCallback += setFirstPlaygieIcon;
			PlaygieController.asyncUpdateDisplayNameCallback += closeSetting;
			PlaygieController.asyncUpdateIconCallback += closeSetting;
			PlaygieController.asyncAccountBindCallback += setGraphViewButtons;
			PlaygieController.asyncUpdateGraphDiffCallback += setSyncButton;
			PlaygieController.asyncFetchDisplayNameCallback += getDisplayName;
			// GetInt defaults to 0, so the first-visit alert shows once, after which the key is
			// saved as 1.
			if(PlayerPrefs.GetInt(NO_NAME_ALERT_KEY) == 0)
			{
				GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showAlertMessage(NO_NAME_ALERT_KEY);
				PlayerPrefs.SetInt(NO_NAME_ALERT_KEY, 1);
				PlayerPrefs.Save();
			}
		}
		
		// Listens to all the events.  All event listeners MUST be removed before this object is disabled!
		EtceteraAndroidManager.albumChooserSucceededEvent += getTexturePath;
		EtceteraAndroidManager.photoChooserSucceededEvent += getTexturePath;
		EtceteraAndroidManager.albumChooserCancelledEvent += errorGetTexture;
		EtceteraAndroidManager.photoChooserCancelledEvent += errorGetTexture;
	}

	void OnDisable()
	{
		// Clearing the static flag makes the next enable open the player view unless the flag is
		// set again.
		isOpenGraphView = false;
		
		if(PlaygieController.isLoggedinMember())
		{
			PlaygieController.asyncFetchIconCallback -= setFirstPlaygieIcon;
			PlaygieController.asyncUpdateDisplayNameCallback -= closeSetting;
			PlaygieController.asyncUpdateIconCallback -= closeSetting;
			PlaygieController.asyncAccountBindCallback -= setGraphViewButtons;
			PlaygieController.asyncUpdateGraphDiffCallback -= setSyncButton;
			PlaygieController.asyncFetchDisplayNameCallback -= getDisplayName;
		}
		
		// Remove event handlers
		EtceteraAndroidManager.albumChooserSucceededEvent -= getTexturePath;
		EtceteraAndroidManager.photoChooserSucceededEvent -= getTexturePath;
		EtceteraAndroidManager.albumChooserCancelledEvent -= errorGetTexture;
		EtceteraAndroidManager.photoChooserCancelledEvent -= errorGetTexture;
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
		}
		else
		{
			// On resume, the cover is removed no matter what updateCount holds.
			PlaygieController.removeTempCover();
		}
	}
	
	public void resetSetting()
	{
		if(PlaygieController.checkIcon(PlaygieController.getMyPlaygieId()))
		{
			PlaygieController.asyncFetchIconForcibly(PlaygieController.getMyPlaygieId());
			updateCount ++;
		}
		
		// Clearing both fields makes setPlayerSettingView fetch the name again and treat the icon
		// as not yet kept.
		playgieIcon = null;
		playgieName = null;
		setPlayerSettingView();
	}
	
	/// <summary>
	/// Handles the icon fetch callback for both views. It decrements updateCount like
	/// getDisplayName. In the player view only the player's own id updates IconBase, and the change
	/// flag is cleared. In the graph view the id is passed on to the friend list.
	/// </summary>
	public void setFirstPlaygieIcon(string playgieId)
	{
		updateCount --;
		if(updateCount <= 0)
		{
			PlaygieController.removeTempCover();
		}

		if(nowSettingMode == SETTING_MODE.PLAYER)
		{
			if(PlaygieController.checkPlaygieIdIsMine(playgieId))
			{
				getTexture(PlaygieController.getIconTexture(playgieId));
				isTextureChange = false;
			}
		}
		else
		{
			GameObject.Find("List").GetComponent<FriendListDialogManager>().gotIconTexture(playgieId);
		}
	}

	/// <summary>
	/// A name change is detected by comparing inputWord with previousStr, and an icon change by
	/// isTextureChange. The name goes to ConnectionManager for everyone but to PlaygieController
	/// only for members. The icon is uploaded as PNG only for members, and its completion calls
	/// closeSetting through the callbacks subscribed in OnEnable.
	/// </summary>
	public void fixedPlaygieSetting()
	{
		bool isChangedData = false;

		string nowWord = GameObject.Find("PlayerName").GetComponent<InputString>().inputWord;
		string previousWord = GameObject.Find("PlayerName").GetComponent<InputString>().previousStr;
		if(!nowWord.Equals(previousWord))
		{
			isChangedData = true;
			GameObject.Find("Connection").GetComponent<ConnectionManager>().ConnectionToSendName(nowWord);
			
			if(PlaygieController.isLoggedinMember())
			{
				PlaygieController.asyncUpdateDisplayName(nowWord);
			}
		}
		
		Texture2D icon = GameObject.Find("IconBase").renderer.material.mainTexture as Texture2D;
		
		if(isTextureChange && PlaygieController.isLoggedinMember())
		{
			isChangedData = true;
			PlaygieController.asyncUpdateIcon(icon.EncodeToPNG());
		}
		
		// If neither the name nor the icon changed, a prompt is shown and the screen stays open.
		if(!isChangedData)
		{
			GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showPromptMessage("NoChangedProfile");
		}
	}
	
	public void closeSetting()
	{
		GameObject.Find("SceneManager").GetComponent<SceneManager>().GoBack();
	}
	
	public void startChangeIcon()
	{
		GameObject dialog = Instantiate(Resources.Load("Prefabs/Dialogs/CameraDialog") as GameObject) as GameObject;
		dialog.name = "CameraDialog";
		dialog.transform.parent = gameObject.transform;
	}

	public void getTexturePath(string path)
	{
		// Clears the pick flag first, so it is cleared even when the path is rejected.
		PlayerPrefs.SetInt(SettingManager.CHECK_IMAGE_PICK_SUCCESSFUL, 0);
		if(path == null || path.Equals(string.Empty))
		{
			GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showPromptMessage("SelectedIconTrouble");
			return;
		}
		
		getTexture(EtceteraAndroid.textureFromFileAtPath (path));
	}
	
	
	
	public void getTexture(Texture2D tex)
	{
		// A null texture gets a prompt, and IconBase is left as it was.
		if(tex == null)
		{
			GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showPromptMessage("SelectedIconTrouble");
			return;
		}
		
		int maxSize = 480;
		
		if(tex.width > maxSize || tex.height > maxSize)
		{
			// Scales by the shorter side, which keeps the aspect ratio. For example, 960x640 gives
			// a scale of 640/480 ≈ 1.333 and a result of 720x480.
			float scale = (float)(tex.width < tex.height ? tex.width : tex.height) / maxSize; 
			
			tex = resizeTexture(tex,(int)(tex.width / scale),(int)(tex.height / scale),1);
		}
		
		if(playgieIcon == null)
		{
			// Only the first texture is kept; later picks change IconBase but not playgieIcon.
			playgieIcon = tex;
		}
		
		GameObject.Find("IconBase").renderer.material.mainTexture = tex;

		// Fits IconBase to 120 on its longer side. For example, 720x480 gives a rate of ≈ 0.667
		// and a scale of 120 x 80.
		float rate;
		float fixedSize = 120.0f;
		if(tex.width > tex.height)
		{
			rate = ((float)tex.height / (float)tex.width);
			GameObject.Find("IconBase").transform.localScale = new Vector3(fixedSize, fixedSize * rate, 1);	
		}
		else
		{
			rate = ((float)tex.width / (float)tex.height);
			GameObject.Find("IconBase").transform.localScale = new Vector3(fixedSize * rate, fixedSize, 1);
		}
		isTextureChange = true;
	}
	
	/// <summary>
	/// Resamples into a new texture of the requested size. Only algo 1 writes pixels.
	/// </summary>
	Texture2D resizeTexture(Texture2D tex, int width, int height, int algo)
	{
		Texture2D result = new Texture2D(width,height);
		Texture2D resizedTex = Instantiate(tex, Vector3.zero, Quaternion.identity) as Texture2D;
		
		switch(algo)
		{
		case 1: // bilinear
			float xPos;
			float yPos;
			float a;
			float b;
			int px;
			int py;
			int q;
			
			Color ab = new Color();
			Color abx1y1 = new Color();
			Color abx	= new Color();
			Color abx1 = new Color();
			float fixColurA;
			float fixColorB;
			
			float fixColorR;
			float fixColorG;
			float fixColorBlue;
			
			// These are source pixels per destination pixel: each destination x maps to the source
			// position x1pixel * x_ratio, which is split into an integer px and a fraction xPos.
			float x_ratio = ((float)resizedTex.width / (float)width);
			float y_ratio = ((float)resizedTex.height / (float)height);
			
			for (int x1pixel = 0; x1pixel < width; x1pixel++) 
			{
				for(int y1pixel = 0; y1pixel < height;y1pixel++)
				{
					px = (int)Mathf.Floor (x1pixel * x_ratio);
					py = (int)Mathf.Floor (y1pixel * y_ratio);
					
					
					// Clamps the right and lower neighbours to the last column and row, so edge
					// pixels blend with themselves instead of reading outside the texture.
					q = px + 1;
					
					if(q >= resizedTex.width)
					{
						q = px;
					}
					
					int p = py + 1;
					
					if(p >= resizedTex.height)
					{
						p = py;
					}
					
					
					xPos = x1pixel * x_ratio - px;
					yPos = y1pixel * y_ratio - py;
					
					// a and b weight the left and top samples, and xPos and yPos weight the right
					// and bottom ones. For example, an xPos of 0.25 mixes 75% of column px with
					// 25% of column q.
					a = 1 - xPos;
					b = 1 - yPos;
					
					
					ab = resizedTex.GetPixel(px,py);
					abx1y1 = resizedTex.GetPixel(q,py);
					abx = resizedTex.GetPixel(px,p);
					abx1 = resizedTex.GetPixel(q, p);
					
					// Each channel is blended along x on both rows and then along y between the
					// two results; alpha is computed the same way inline.
					fixColurA = (a * ab.b + xPos * abx1y1.b);
					fixColorB = (a * abx.b + xPos * abx1.b);
					
					fixColorBlue = b  * fixColurA + yPos * fixColorB;
					fixColurA = (a * ab.g + xPos * abx1y1.g);
					fixColorB = (a * abx.g + xPos * abx1.g);
					
					fixColorG = b * fixColurA + yPos * fixColorB;
				
					fixColurA = (a * ab.r + xPos * abx1y1.r);
					fixColorB = (a * abx.r + xPos * abx1.r);
					
					fixColorR = b * fixColurA + yPos * fixColorB;
					
					result.SetPixel(x1pixel,y1pixel, new Color(fixColorR, fixColorG, fixColorBlue, b * (a * ab.a + xPos * abx1y1.a) + yPos * (a * abx.a + xPos * abx1.a))); 
				}
			}
			// Apply uploads the SetPixel writes; the texture does not show them until this call.
			result.Apply ();
			break;
			
		default:
			Debug.Log("not implemented");
			break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Ignores the message and only clears the pick flag, like errorGetTexture.
	/// </summary>
	public void errorGetTextureAndMessage(string message)
	{
		errorGetTexture();
	}
	
	public void errorGetTexture()
	{
		PlayerPrefs.SetInt(SettingManager.CHECK_IMAGE_PICK_SUCCESSFUL, 0);
	}
	
	public void popUpPhoneSyncDialog()
	{
		string message = "";
		// Chooses the binding prompt when Twitter is unbound and the unbinding prompt when it is
		// bound; the OK action name is the same in both cases.
		if(!PlaygieController.hasBindedTwitter())
		{
			message = "「Twitterを連携する」\n\n"
					+ "Twitterの友だちとチャリ走DXで遊べます。\n"
					+ "連携しますか？";
		}
		else
		{
			message = "「Twitterの連携を解除する」\n\n"
					+ "Twitterの友だちと遊べなくなります。\n"
					+ "連携を解除しますか？";
		}
		showOkButtonDialog(message, "PlaygieSyncPhone");
	}
	
	public void popUpFacebookSyncDialog()
	{
		string message = "";
		// Works like the Twitter dialog, keyed on the Facebook binding.
		if(!PlaygieController.hasBindedFacebook())
		{
			message = "「Facebookを連携する」\n\n"
					+ "Facebookの友だちとチャリ走DXで遊べます。\n"
					+ "連携しますか？";
		}
		else
		{
			message = "「Facebookの連携を解除する」\n\n"
					+ "Facebookの友だちと遊べなくなります。\n"
					+ "連携を解除しますか？";
		}
		showOkButtonDialog(message, "PlaygieSyncFacebook");
	}
	
	/// <summary>
	/// Replaces any phone number dialog with an OK dialog whose OK button carries actionName. It
	/// then disables the friend list camera in the graph view, and redisplayFriendList turns that
	/// camera back on.
	/// </summary>
	void showOkButtonDialog(string message, string actionName)
	{
		if(GameObject.Find("phoneNumberDialog") != null)
		{
			Destroy (GameObject.Find("phoneNumberDialog"));
		}
		GameObject dialog = Instantiate(Resources.Load("Prefabs/Dialogs/OKButtonDialog") as GameObject) as GameObject;
		dialog.name = "OKButtonDialog";
		dialog.GetComponentInChildren<TextMesh>().text = message;
		dialog.transform.FindChild("DialogOK").GetComponent<ActionController>().actionName = actionName;
		dialog.transform.parent = gameObject.transform;
		
		hideFriendList();
	}
	
	public void hideFriendList()
	{
		if(nowSettingMode == SettingManager.SETTING_MODE.GRAPH)
		{
			GameObject.Find("FlickCamera").GetComponent<Camera>().enabled = false;
		}
	}

	public void redisplayFriendList()
	{
		if(nowSettingMode == SettingManager.SETTING_MODE.GRAPH)
		{
			GameObject.Find("FlickCamera").GetComponent<Camera>().enabled = true;
		}
	}
}
