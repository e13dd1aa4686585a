/*
 * Keeps a downloaded exit-ad image hidden across level loads and shows it, with rate, quit and
 * cancel buttons, when showThis is called. loadImageForMenuExitAd starts the download, and
 * LoadImage builds a full-screen GUITexture as an inactive child of this object. showThis works as
 * a toggle: it shows the image and buttons, hides them if they are already up, and quits the app
 * if no image was loaded. While shown, OnGUI draws the buttons and Update sends taps to
 * MovementControl, which opens the exit-ad link. Showing and hiding also set
 * WebViewTest.ismoreGamesShowing.
 */
using UnityEngine;
using System.Collections;

public class ImageLoader_exit : MonoBehaviour {
		
		private GameObject menuImg;
		
		public GUIStyle yesbutton;
		public GUIStyle nobutton;
		public GUIStyle rateitbutton;
		public GUIStyle areyousure;
		
		public static ImageLoader_exit mee;
		/// <summary>
		/// OnGUI draws only while needButtons is true, which is from showThis until hidethis.
		/// </summary>
		private bool needButtons;
		public void loadImageForMenuExitAd(string imageToLoad) {
				Debug.Log("renlatia load menuad for Exit Image=" + imageToLoad);
				// Strings of two characters or fewer start no download, so menuImg stays null.
				if(imageToLoad!=null && imageToLoad.Length >2) {
						StartCoroutine(LoadImage(imageToLoad));
				}
		}
		IEnumerator LoadImage(string imgg) {

				WWW www=new WWW(imgg);
				yield return www;
				if(www.error == null) {
						menuImg=new GameObject();
						menuImg.AddComponent<GUITexture>();
						menuImg.transform.localScale=Vector3.zero;
						menuImg.GetComponent<GUITexture>().pixelInset=new Rect(0,0, Screen.width, Screen.height);
						menuImg.transform.position=new Vector3(0,0,11);
						// Parenting the image to this object, which survives level loads through
						// DontDestroyOnLoad, keeps the image across scenes as well.
						menuImg.transform.parent=gameObject.transform;
						menuImg.layer=gameObject.layer;
						menuImg.GetComponent<GUITexture>().texture=www.texture;
					// The image starts inactive; showThis activates it.
					menuImg.SetActive(false);
				}else {
						// On failure menuImg stays null, so a later showThis quits the app
						// directly.
						print("renlatia pic png NOT loaded IO=" + imgg);
				}
		}
		// Use this for initialization
		void Awake() {
				DontDestroyOnLoad(gameObject);
		}
		void Start () {
			mee=this;
			
		}
		public bool isShowing() {
		// This reads activeInHierarchy, so it is also false when this parent object is inactive.
		return menuImg.activeInHierarchy;
		}
		void OnGUI() {
				if(!needButtons) return;
				// All three buttons share one bottom row, each Screen.width/3 wide and
				// Screen.width/12 tall: yes on the left, no centred, rate on the right. On a
				// 1200x800 screen they are 400x100 at y=700, with x=0, 400 and 800.
				if(GUI.Button(new Rect(Screen.width-Screen.width/3,Screen.height-Screen.width/12,Screen.width/3,Screen.width/12),"",rateitbutton)) {
								Debug.Log("renlatia rateit click");
						hidethis();
						// This opens the store page for gameConfigs.gamePackageID, which
						// ImageLoader sets.
						Application.OpenURL("market://details?id="+gameConfigs.gamePackageID);
				}
				if(GUI.Button(new Rect(0,Screen.height-Screen.width/12,Screen.width/3,Screen.width/12),"",yesbutton)) {
						Debug.Log("renlatia Yes quit click");
						hidethis();	
						Application.Quit();
				}
				if(GUI.Button(new Rect(Screen.width/2-Screen.width/6,Screen.height-Screen.width/12,Screen.width/3,Screen.width/12),"",nobutton)) {
						Debug.Log("renlatia No click");
						hidethis();
				}
				// The prompt box sits directly above the button row and is Screen.width/10 tall.
				// On a 1200x800 screen it spans y=580 to 700.
				GUI.Box (new Rect (0,Screen.height-(Screen.width/12+Screen.width/10),Screen.width,Screen.width/10), "",areyousure); 

		}
		public void hidethis() {
				if(menuImg!=null) {
						menuImg.SetActive(false);
						needButtons=false;
						// Disabling the component stops OnGUI and Update, so taps are ignored
						// until showThis enables it again.
						this.enabled=false;
					WebViewTest.ismoreGamesShowing=false;
				}
		}
		public void showThis() {
				if(menuImg!=null) {
					// A second call while the image is up hides it, so repeated calls toggle the
					// dialog.
					if(!isShowing()) {
							Debug.Log("renlatia  menuImg shwthis");
							menuImg.SetActive(true);
						needButtons=true;
						this.enabled=true;
						WebViewTest.ismoreGamesShowing=true;
					}else {
						hidethis();
					}
				}else {
						Debug.Log("renlatia imagenotloaded exit quit now");
					Application.Quit();
				}
		}

		// Update is called once per frame
		void Update () {
				if(Input.GetMouseButtonUp(0)) {
						MovementControl(Input.mousePosition);
				}
		}
		void MovementControl(Vector2 position) {
				// HitTest checks the tap against the GUITexture's screen area. The
				// activeInHierarchy check skips taps while the image is hidden.
				if(menuImg && menuImg.activeInHierarchy &&  menuImg.GetComponent<GUITexture>().HitTest(position)) {
						if(gameConfigs.menuAdExitClickLink.Length>2) {
								hidethis();
								Debug.Log("renlatia clicked on MenuAdExit");
							Analytics.gua.sendEventHit("NewAd", "MenuAdExitClicked",null,-1);
							// The value between the first and second '=' of the link goes to
							// clickstorePHP with the "menuadExit" tag.
							gameConfigs.mee.clickstorePHP(gameConfigs.menuAdExitClickLink.Split('=')[1],"menuadExit");
							if(gameConfigs.menuAdExitClickLink.Contains("referrer")) {
								Application.OpenURL(gameConfigs.menuAdExitClickLink);
							}else {
								// The package name is read through ImageLoader.mee, so
								// ImageLoader's Start must already have run.
								Application.OpenURL(gameConfigs.menuAdExitClickLink+"&referrer="+ImageLoader.mee.gamePackageName+"_menuadExit");
							}
						}else {
								Debug.Log("renlatia clicked on MenuAdExit but No link..");
								hidethis();
						}
				}
		}
}
