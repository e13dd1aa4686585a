/*
 * Shows a downloaded full-screen image as an ad before moving to the menu level, or moves to the
 * menu after a delay when no ad is wanted. loadImageForMenuAd chooses between the two paths. The
 * LoadImage coroutine builds a GUITexture object, OnGUI draws a close button over it, and Update
 * passes taps to MovementControl, which opens the ad link. The menuImg field is the shared state:
 * the close button and tap handling act only while it exists. Closing, clicking or a failed
 * download all end in Application.LoadLevel(menuLevelName), either directly or through the delayed
 * loadmenusomedelay.
 */
using UnityEngine;
using System.Collections;

public class ImageLoader : MonoBehaviour
{
		public string menuLevelName="EnterUrMenupageName";		// 	*set this to your menu page name
	    public string gamePackageName="YouPackageName";			// 	*set this to your Game package name
		public int menuLevelLoadTime	=1;						// 	*set time in seconds to load Previous menu      

		private GameObject menuImg;
		public bool isPortraitGame;
		public static  bool needChartBoost=true;

		public GUIStyle closeBtn;					// *  set close button style to this style GUI
		public static ImageLoader mee;
		public bool closeButtonIsLeftSide;
		// Use this for initialization
		void Awake() {
		// Awake runs before any Start, so gameConfigs.gamePackageID is already set when other
		// scripts' Start methods run.
		gameConfigs.gamePackageID=gamePackageName;
		}
		public void loadImageForMenuAd(string menuAdVal, string imageToLoad) {
				int menuadCountOrder=0;
				// A non-numeric menuAdVal makes TryParse leave menuadCountOrder at 0. Only a value
				// that parses to 1 shows the ad; "0" or "2" take the no-ad branch.
				int.TryParse(menuAdVal, out menuadCountOrder);
				if(menuadCountOrder==1) {
						Debug.Log("renlatia load menuad Image=" + imageToLoad);
						// A string of two characters or fewer counts as no image, so an empty URL
						// goes straight to the delayed menu load.
						if(imageToLoad!=null && imageToLoad.Length >2) {
								StartCoroutine(LoadImage(imageToLoad));
						}else {
								// Invoke finds the method by its name string, so renaming
								// loadmenusomedelay breaks this call without a compile error.
								Invoke("loadmenusomedelay", menuLevelLoadTime);
						}
				}else {
						print("renlatia nomenu ad require..");
						Invoke("loadmenusomedelay", menuLevelLoadTime);
				}
		}
		void loadmenusomedelay() {
				Application.LoadLevel(menuLevelName);
		}
		IEnumerator LoadImage(string imgg) {

				WWW www=new WWW(imgg);
				// Yielding the WWW suspends the coroutine until the download finishes or fails.
				yield return www;
				if(www.error == null) {
						menuImg=new GameObject();
						menuImg.AddComponent<GUITexture>();
						// A GUITexture is sized by pixelInset in screen pixels. With a zero scale
						// the transform adds no size, so the inset alone covers the screen.
						menuImg.transform.localScale=Vector3.zero;
						menuImg.GetComponent<GUITexture>().pixelInset=new Rect(0,0, Screen.width, Screen.height);
						menuImg.transform.position=new Vector3(0,0,11);
						menuImg.GetComponent<GUITexture>().texture=www.texture;
						
				}else {
						// On a failed download the menu loads at once, without the
						// menuLevelLoadTime delay.
						Application.LoadLevel(menuLevelName);
						print("renlatia pic png NOT loaded IO=" + imgg);
				}
		}

		void Start(){
				// ImageLoader.mee is null until this Start runs. ImageLoader_exit reads
				// gamePackageName through it.
				mee=this;
		gameConfigs.gamePackageID=gamePackageName;
	
			if(closeBtn==null || closeBtn.normal.background==null) {
						Debug.LogError("Hello...Pls add Close button image to the CloseBtn style in ImageLoader.cs");
						// Besides logging, this calls a static Java method so the message also
						// shows on the device.
						new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("showUnityMsg", "Check: Close Button In ImageLoader.");
				}
		}

	void OnGUI () {
			if(menuImg!=null && closeButtonIsLeftSide==false) {
				// The button is Screen.width/15 square, placed Screen.width/12 in from the right
				// edge. For example, a 1200-pixel-wide screen gives an 80-pixel button at x=1100,
				// y=10.
				if(GUI.Button(new Rect(Screen.width-Screen.width/12, 10, Screen.width/15, Screen.width/15),"",closeBtn)) {
					menuClickFun();
				}
		}
		if(menuImg!=null && closeButtonIsLeftSide) {
				// This is the mirrored placement: same size, with x at Screen.width/12 from the
				// left edge.
				if(GUI.Button(new Rect(Screen.width/12, 10, Screen.width/15, Screen.width/15),"",closeBtn)) {
						menuClickFun();
				}
		}
	}
	void menuClickFun() {
			Destroy(menuImg);
			// Disabling the component stops OnGUI and Update, so the button and taps stop before
			// the level changes.
			this.enabled=false;
			Application.LoadLevel(menuLevelName);
			Analytics.gua.sendEventHit("NewAd", "MenuAdClosed",null,-1);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)) {
					MovementControl(Input.mousePosition);
		}
	}
	void MovementControl(Vector2 position) {
		// Taps are handled only while the ad image exists. After Destroy, Unity's null check on
		// menuImg is false.
		if(menuImg && menuImg.GetComponent<GUITexture>() ) {
			if(menuImg.GetComponent<GUITexture>().GetScreenRect().Contains(position)) {
				
				Analytics.gua.sendEventHit("NewAd", "MenuAdClick",null,-1);
				// A link of two characters or fewer counts as absent.
				if(gameConfigs.menuAdClickLink.Length>2) {
						this.enabled=false;
						Destroy(menuImg);
						Analytics.gua.sendEventHit("NewAd", "MenuAdClicked",null,-1);
						// Split('=')[1] is the text between the first and second '='. For a link
						// ending in "?id=abc" it is "abc".
						gameConfigs.mee.clickstorePHP(gameConfigs.menuAdClickLink.Split('=')[1],"menuad");
						if(gameConfigs.menuAdClickLink.Contains("referrer")) {
								Application.OpenURL(gameConfigs.menuAdClickLink);
						}else {
								// When the link has no referrer, "&referrer=<package>_menuad" is
								// appended, joined to the link's existing query with '&'.
								Application.OpenURL(gameConfigs.menuAdClickLink+"&referrer="+gamePackageName+"_menuad");
							
						}
						Application.LoadLevel(menuLevelName);
						
				}
				else {
						print("no link with menu page add.");
						Destroy(menuImg);
						this.enabled=false;
						// Without a link, the menu loads after menuLevelLoadTime seconds instead
						// of immediately.
						Invoke("loadmenusomedelay", menuLevelLoadTime);
					
						Analytics.gua.sendEventHit("NewAd", "MenuAdNotfound",null,-1);

				}
				
			}
		}
	
	}
}
