/*
 * Loads an XML ad and page configuration at startup and turns it into per-page action lists that
 * drive interstitials, the ads-free button and rating prompts. Start fetches xmlPaths3; on a
 * network error or an XmlException it starts loadBackupUrl, which falls back to forlocalXML, and
 * whichever source succeeds is parsed by xmlparseNSetData. Parsing fills the static page lists
 * through checkpages, resets the ad timers and, if no menu ad is pending, loads the menu scene
 * after a delay. Later, runActions takes a page name, picks that page's list, and loadActions
 * dispatches each entry to SendMessage receivers or the native Android MainActivity class.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class gameConfigs : MonoBehaviour {
	
	/// <summary>
	/// Singleton set in Awake; the static moreGames and other classes reach instance fields through
	/// it, so it is null until this object has awoken.
	/// </summary>
	public static gameConfigs mee;
	public static bool ForMobile=true; //if this value is true the ad functions will call. make this false in editor. make true in android
	/// <summary>
	/// These five lists are filled by checkpages from the digit codes '1' to '5' in the XML and
	/// read by runActions. This class only adds to them, so parsing a second configuration appends
	/// to the first one's entries.
	/// </summary>
	public static List<string> MENUfs=new List<string>();
	public static List<string> INGAMEfs=new List<string>();
	public static List<string> LEVELCOMPLETEfs=new List<string>();
	public static List<string> LEVELFAILfs=new List<string>();
	public static List<string> OTHERSfs=new List<string>();
	
	//******* Pages=PAges*****
	public static string MENU_page="menupage";
	/// <summary>
	/// runActions compares its argument against these page keys with string equality, so callers
	/// must pass these exact values.
	/// </summary>
	public static string INGAME_page="ingamepage";
	public static string LEVELCOMPLETE_page="levelcompletpage";
	public static string LEVELFAIL_page="levelfailpage";
	public static string OTHER_page="otherspage";
	//
	//***Actions=funcitons******
	public static string ACTION_Rate="Actionrate";
	public static string ACTION_Promo="Actionpromo";
	public static bool promoRequire=false;
	public static string myReferrer="";
	public static string ACTION_Admob="Actionadmob";
	public static string ACTION_Chart="Actionchartboost";
	public static string ACTION_AdsFree="ActionAdsfree";
	public static string moregameLinkNormal="";
	public static string moregamelinkExit="";//exit clicklink of moregame
	public static string menuAdClickLink="";
	public static string menuAdExitClickLink="";//for exit ad
	/// <summary>
	/// Minimum seconds between interstitial displays. xmlparseNSetData derives requestAt =
	/// AdmobTimer - 15 and adshowenAt = -AdmobTimer from it. With 90 the next ad is requested 75 s
	/// after a display, and the first check passes at once because Time.time &gt; -90 + 90.
	/// </summary>
	public int AdmobTimer=90;
	public string adMobID="admobid";
	public bool testingBuild=true;
	public string caption="yourgame caption";
	public string description="yourgame description";
	public string shareIconLink="yourgame.png";
	
	
	public string backupLink="yourcompanypath/allcomman.xml";
	public string xmlPaths3="s3bucketpath/allcomman.xml";
	string menuAdImgPath="";
	
	
	
	//
	//
	public static string NoAdsDone="noadsdata";
	static bool firstTimeAdmob=true;
	//****************
	private float adshowenAt=-90;
	private int requestAt=75;       // request needs 15 seconds
	//******for rating
	private float popUpTiming=1;
	//*****************
	public static string gamePackageID="";
	public string gameName="yourgamename";
	public string localNotifText="Tap to run now..";
	
	/// <summary>
	/// Selects the node gameconfigs/g&lt;ID&gt; in the XML; Start replaces 0 with 1 so the lookup
	/// still has a node name.
	/// </summary>
	public int gameXML_ID;//for gamesid
	//********
	string actionn="";//
	/// <summary>
	/// 1 means the next rotation-mode ad action goes through showAdmobAd; 2 means it sends
	/// showInterstitial instead. showAdmobAd sets 2 after a display and the rotation branch sets it
	/// back to 1.
	/// </summary>
	private int nextRotAdIs=1; //for rotation ads
	
	public string xmlNameInResouse="allcommon";
	/// <summary>
	/// Set by forlocalXML so that xmlparseNSetData skips web view setup when the configuration came
	/// from the bundled asset.
	/// </summary>
	private static bool fromLocal=false;
	private static string nowebviewLink="";
	public static bool needAdFreeButton=false;//if true the ads free button is shown
	private bool needMenuAd=false;
	public bool needGplusOne;
	private bool needAdRotation=false;
	public bool isInEditor;
	public static AndroidJavaClass jo;
	public static string needChartBoost;
	public int ratingTimeInSec;//must be set as per level intensity.
	//************
	private int k=0;
	public bool showWebview;
	private TextAsset textAsset;
	public static string imgLinkTo;
	/// <summary>
	/// Set when the promo node's need attribute is not "true"; it forces isAdFreeExist to return
	/// false and keeps the ads-free button hidden.
	/// </summary>
	private bool closeAllAdsFreeFunctionality=false;
	// Use this for initialization
	void Awake(){
		DontDestroyOnLoad(gameObject);
		print ("AWAke function called in gameconfigs");
		mee = this;
	}
	/// <summary>
	/// The install ping runs only once, guarded by the firsttimeinstall PlayerPrefs key. The
	/// placeholder checks only log and show a toast; they do not stop startup.
	/// </summary>
	IEnumerator Start(){
		
		if(ForMobile&& !PlayerPrefs.HasKey("firsttimeinstall")){
			PlayerPrefs.SetString("firsttimeinstall","true");
			StartCoroutine(installstore());
		}
		
		if(gameName=="yourgamename"){
			Debug.LogError("Nullll error gamename not mentioned...");
			jarToast("Check: Game name Not mentioned..");
		}
		
		if(testingBuild){
			jarToast("Check: Its Only For Testing, Not a Release Build, All Ads are ON");
		}
		
		if(gameXML_ID==0){
			gameXML_ID=1;
			Debug.LogError("Nullll Error...You forgot to change gameXML_ID..?");
			jarToast("Check: Xml ID not Mentioned.");
		}
		
		if(adMobID=="admobid"){
			Debug.LogError("Nullll Error...Admob ID..?");
			jarToast("Check: Admob ID not Mentioned.");
		}
		
		WWW ww = new WWW (xmlPaths3);
		yield return ww;
		if (ww.error == null) {
			try{xmlparseNSetData(ww.text);}
			catch (XmlException e){Debug.Log("Unity XMl S3 ERROR111: " + e.Message);StartCoroutine(loadBackupUrl());}
		} else {
			Debug.Log("Unity XMl S3 ERROR111: " + ww.error);
			StartCoroutine(loadBackupUrl());
			Analytics.gua.sendEventHit("gamexml","s3error",null,-1);
			
		}
		// Hands the ad ID and game name to the native plugin; skipped in the editor, where no
		// Android classes exist.
		if(!isInEditor){	new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SetIDsToJar",adMobID,gameName);}
		
		
		// This is loaded after the first request returns but before loadBackupUrl can finish,
		// because that coroutine yields on its own request first. forlocalXML reads this field.
		textAsset = (TextAsset) Resources.Load(xmlNameInResouse);
		if(textAsset==null){
			jarToast("Check: Not Found "+xmlNameInResouse+" XML in Resource");
		}
		
		if(caption=="yourgame caption"){gameConfigs.mee.jarToast("Check: Share Caption Missing");}
		if(description=="yourgame description"){gameConfigs.mee.jarToast("Check: Share description Missing");}
		if(shareIconLink=="yourgame.png"){gameConfigs.mee.jarToast("Check: Share shareIconLink Missing");}
		
	}
	
	/// <summary>
	/// Second source. A failure here, whether a network error or an XmlException, moves on to the
	/// bundled XML through forlocalXML.
	/// </summary>
	IEnumerator loadBackupUrl(){
		WWW ww = new WWW (backupLink);
		yield return ww;
		
		if (ww.error == null) {
			Debug.Log("Balutm xml is loading from backup path");
			try{xmlparseNSetData(ww.text);}
			catch (XmlException e){Debug.Log("Unity XMl Backup ERROR22: " + e.Message);forlocalXML();}
		} else {
			
			Debug.Log("Unity XMl Backup ERROR22: " + ww.error);
			Analytics.gua.sendEventHit("gamexml","backupsiteerror",null,-1);
			forlocalXML();
		}
	}
	
	/// <summary>
	/// Shows an interstitial only when AdmobTimer seconds have passed since the last one, no-ads
	/// was not bought (unless testing), and no ads-free app is installed. Both paths that attempt a
	/// display return early, so the rating prompt below is considered only when no ad attempt was
	/// made.
	/// </summary>
	void showAdmobAd(){
		print ("balatm showAbMobAd in showAbMobAdFinal");
		if( Time.time> adshowenAt+AdmobTimer ){
			
			if(PlayerPrefs.GetString(NoAdsDone)!="true" || testingBuild){
				if(!isAdFreeExist())
				{
				 string  adShowAnswer=	new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic<string>("SHOWADMOB");

					// A null or empty reply is treated as an outdated native library; it then also
					// fails the length test below and returns.
					if(adShowAnswer == null || adShowAnswer == "")
					{
						jarToast("Error you are using Old Jar file, Take latest Jar from Pellato TM ");
					}
				// A reply longer than two characters counts as shown. The display time is recorded
				// and the next preload is scheduled requestAt seconds later; with AdmobTimer 90
				// that is 15 s before the gate reopens.
				if(adShowAnswer != null && adShowAnswer.Length > 2)
					{
						
		            nextRotAdIs=2;
		                adshowenAt=Time.time;
		                print ("balatm ready showing admob in GameConfigs");
		                Invoke("nextRequest",requestAt);
		                return;
			}
					else{
						Debug.Log ("Balutm Admob not yet ready in GameConfigs");
						return;
					}
			}
			}
		}
		print ("balatm NoAdmobtoDisplay reson= adfree"+isAdFreeExist()+"___"+PlayerPrefs.GetString(NoAdsDone));
		
		//***********Rating..
		if(ratingTimeInSec!=0 && Time.time> popUpTiming+ratingTimeInSec ){
			// Relies on the "rated" key defaulting to "false" in xmlparseNSetData; other values
			// suppress the prompt.
			if(PlayerPrefs.GetString("rated")=="false"){
				new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SHOWRATING");
				print ("balatm showing rating2");
				popUpTiming=Time.time+ratingTimeInSec*2;
			}else{print ("mirono tm already rated..");
			}
		}else{
			print ("balatm no rating popup..");
		}
		//**************
	}
	void nextRequest(){
		new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("LOADADMOB");
		print ("balatm requesteddd admob...");
	}
	/// <summary>
	/// Handles Escape each frame. Without the web view it shows the exit ad if its loader exists,
	/// otherwise it quits; with the web view it hides the more-games view if it is showing,
	/// otherwise it opens it.
	/// </summary>
	void forRateCheck() {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log(" unity Clicked...onEscp");
			if(!showWebview){
				if(ImageLoader_exit.mee!=null){ImageLoader_exit.mee.showThis();}
				else{Debug.Log("balutm no imageloader exit quit now");Application.Quit();}
				
			}else{
				if(WebViewTest.ismoreGamesShowing){Debug.Log("unity Hidinggg clicked hidWebView");WebViewTest.mee.hidWebView();}
				else{Debug.Log("unity EEEEEEEEEEEEEscape clicked");WebViewTest.mee.myStart2();}
			}
		}
	}
	void localnotif(){
		
		if(!isInEditor){
			PushNotificationsAndroid notifications=new PushNotificationsAndroid();
			notifications.scheduleLocalNotification(localNotifText,86400);
		}
	}
	
	// Update is called once per frame
	void Update () {
		forRateCheck();
		
		if (Input.GetMouseButtonUp(0)) {
			MovementControl(Input.mousePosition);
		}
	}
	/// <summary>
	/// Requests the first ad only once per run, because firstTimeAdmob is static and is cleared
	/// after the request.
	/// </summary>
	public void loadAdmobForMenu(){
		if(firstTimeAdmob && PlayerPrefs.GetString(NoAdsDone)!="true" && !isAdFreeExist()){
			new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("LOADADMOB");
			print ("balatm requesteddd admob...");
			firstTimeAdmob=false;
		}
	}
	/// <summary>
	/// Each page first hides the ads-free button, so only an ACTION_AdsFree entry in that page's
	/// list can turn it back on. The SendMessage calls use the default options, so Unity logs an
	/// error if no component on this GameObject has the method.
	/// </summary>
	public void runActions(string actionn){
		if(!ForMobile || isInEditor ){print("runActions..You Don't Have Mobile..?"+actionn);return;}
		print ("balatm Running ADActions"+actionn+" firsttimeAd"+firstTimeAdmob+" myscene="+Application.loadedLevelName);
		needAdFreeButton=false;
		gameObject.SendMessage("adFreeButtonFindAndSetAvtive",false);
		if(actionn==MENU_page){
			loadActions(MENUfs);
			new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("GPLUS","false");
			Analytics.gua.sendEventHit ("pagesn","Menu",null,-1);
			loadAdmobForMenu();
			print("balatm in Menupage_________________");
			// The install referrer is read from the native side on every menu visit and forwarded
			// to a receiver on this GameObject.
			string referrer=new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic<string>("getReferrernow");
			print("balatm got referrer in Menu page UnityDLL..SendingMessage "+referrer);
			gameObject.SendMessage("myreferrer",referrer);
			gameObject.SendMessage("onMenuPageAdEvent");
			return;
		}
		if(actionn==INGAME_page){
			loadActions(INGAMEfs);
			print("balatm in Inmgame_________________");
			Analytics.gua.sendEventHit ("pagesn","INGame",null,-1);
			gameObject.SendMessage("onIngamePageEvent");
			return;
		}
		if(actionn==LEVELCOMPLETE_page){
			loadActions(LEVELCOMPLETEfs);
			print("balatm in LEVELCOMPLETE_page_____________________");
			if(needGplusOne){new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("GPLUS","true");}
			Analytics.gua.sendEventHit ("pagesn","LComplete",null,-1);
			gameObject.SendMessage("onLevelCompletePageAdEvent");
			return;
		}
		if(actionn==LEVELFAIL_page){
			loadActions(LEVELFAILfs);
			print("balatm in LEVELFAIL_page__________________");
			if(needGplusOne){new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("GPLUS","true");}
			Analytics.gua.sendEventHit ("pagesn","LFail",null,-1);
			// Level fail sends the same message as level complete, so a single receiver handles
			// both pages.
			gameObject.SendMessage("onLevelCompletePageAdEvent");
			return;
		}
		if(actionn==OTHER_page){
			loadActions(OTHERSfs);
			print("balatm in OTHERS_page__________________");
			gameObject.SendMessage("onOthersPageAdEvent");
			return;
		}
	}
	/// <summary>
	/// The closeAllAdsFreeFunctionality check runs after the first one, so it overrides the testing
	/// build forcing the button on.
	/// </summary>
	private void checkAdFreeNeed(){
		Debug.Log("Balutm checkAdFreeNeed "+isAdFreeExist());
		if(!isAdFreeExist() || testingBuild){
			needAdFreeButton=true;
		}if(closeAllAdsFreeFunctionality){
			needAdFreeButton=false;
			Debug.Log("Balutm stopped all Adsfree Funcitonolaity Promo need = false");
		}
		if(isAdFreeExist()&& testingBuild){jarToast("Adsfree APP Exist but Testing mode is true...AdsFreeButton Showing..");}
	}
	public void hideGplusBar(){
		if(!isInEditor){new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("GPLUS","false");}
	}
	/// <summary>
	/// Walks the list in order, so a page whose code string gave an action twice runs it twice. The
	/// field k is shared with checkpages.
	/// </summary>
	void loadActions(List<string> allActions) {
		Debug.Log("Balutm LoadActions Count = "+allActions.Count);
		for(k=0;k<allActions.Count;k++){
			actionn=allActions[k];
			Debug.Log("Balutm unity Run Action****************"+actionn);
			if(actionn==ACTION_Admob){
				if(!needAdRotation ){
					Debug.Log("Balutm no Rotation Ads");
					showAdmobAd();
				}else{
					Debug.Log("Balutm in Rotation Mode="+nextRotAdIs);
					if(nextRotAdIs==1){
						showAdmobAd();
					}else if(nextRotAdIs==2 && Time.time> adshowenAt+AdmobTimer && (!(PlayerPrefs.GetString(NoAdsDone)=="true" || (isAdFreeExist()))|| testingBuild)){
						nextRotAdIs=1;
						gameObject.SendMessage("showInterstitial");
						adshowenAt=Time.time;
					}
				}
			}else if(actionn==ACTION_Chart ){
				// Interstitials are skipped when no-ads was bought or an ads-free app exists,
				// unless this is a testing build.
				if((PlayerPrefs.GetString(NoAdsDone)!="true" && !isAdFreeExist())|| testingBuild){
					gameObject.SendMessage("showInterstitial");
				}else{
					Debug.Log("balutm no chartboost reson="+isAdFreeExist()+PlayerPrefs.GetString(NoAdsDone));
				}
			}else if(actionn==ACTION_AdsFree){
				checkAdFreeNeed();
			}
		}
	}
	/// <summary>
	/// Static, so it depends on mee; without the web view it opens nowebviewLink only if that link
	/// is longer than two characters.
	/// </summary>
	public static void moreGames(){
		
		if(!mee.showWebview){if(nowebviewLink.Length>2){Application.OpenURL(nowebviewLink);}}
		else{WebViewTest.mee.myStart();}
	}
	
	/// <summary>
	/// Each character of keyys assigns the action to one page; for example "13r" adds it to the
	/// menu and level-complete lists and turns on rotation. 'r' enables rotation whichever action
	/// it comes with, and other characters are ignored.
	/// </summary>
	void checkpages(string keyys,string actionn){
		for(k=0;k<keyys.Length;k++)
		{
			if(keyys[k]=='1'){print ("balutm Action Menu="+actionn);	MENUfs.Add(actionn);}
			if(keyys[k]=='2'){print ("balutm Action Ingame="+actionn);	INGAMEfs.Add(actionn);}
			if(keyys[k]=='3'){print ("balutm Action LevelComplete="+actionn);	LEVELCOMPLETEfs.Add(actionn);}
			if(keyys[k]=='4'){print ("balutm Action Levelfail="+actionn);	LEVELFAILfs.Add(actionn);}
			if(keyys[k]=='5'){print ("balutm Action Others="+actionn);	OTHERSfs.Add(actionn);}
			if(keyys[k]=='r'){
				needAdRotation=true;
			}
		}
	}
	
	
	
	void OnLevelWasLoaded(int level){
		Debug.Log("balutm levelWasLoaded="+Application.loadedLevelName);
	}
	void MovementControl (Vector2 position)
	{
		
	}
	/// <summary>
	/// Last fallback: a missing or near-empty bundled asset leaves the configuration unparsed and
	/// the lists empty.
	/// </summary>
	void forlocalXML(){
		fromLocal=true;
		if(textAsset!=null && textAsset.text.Length>2){
			xmlparseNSetData(textAsset.text);
		}
	}
	/// <summary>
	/// Reads the mpad, mpadexit, g&lt;ID&gt;, promo and mg1/mg2 nodes. The g node's st attribute is
	/// split on '_'. Part 0 goes to the menu ad loader. Parts 1, 2 and 3 are page codes for
	/// ACTION_Chart, ACTION_Admob and ACTION_AdsFree. For example, "A_1_23_4" gives the menu an
	/// interstitial, in-game and level complete the ad action, and level fail the ads-free check.
	/// </summary>
	private void xmlparseNSetData(string wwwtext){
		var xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(wwwtext);
		Debug.Log("xml taken from S3 server");
		XmlNode currNode = xmlDoc.SelectNodes("gameconfigs/mpad")[0];
		// A testing build forces the menu ad even when need is not "true"; img1 or img2 is chosen
		// by orientation.
		if(currNode.Attributes.GetNamedItem("need").Value=="true"|| testingBuild){
			if(ImageLoader.mee.isPortraitGame){
				menuAdImgPath=currNode.Attributes.GetNamedItem("img1").Value;
			}else{
				menuAdImgPath=currNode.Attributes.GetNamedItem("img2").Value;
			}
			needMenuAd=true;
			menuAdClickLink=currNode.Attributes.GetNamedItem("linkto").Value;
			try{
				nowebviewLink=currNode.Attributes.GetNamedItem("linktomgto").Value;
			}
			catch (System.Exception e){Debug.Log("balutm not found linktomgto in XML"+e);}
			print ("menu link to "+menuAdClickLink);
		}
		
		try{//on error dont break
			currNode = xmlDoc.SelectNodes("gameconfigs/mpadexit")[0];
			if(currNode.Attributes.GetNamedItem("need").Value=="true"|| testingBuild){
				if(ImageLoader.mee.isPortraitGame){
					ImageLoader_exit.mee.loadImageForMenuExitAd(currNode.Attributes.GetNamedItem("img1").Value);
				}else{
					ImageLoader_exit.mee.loadImageForMenuExitAd(currNode.Attributes.GetNamedItem("img2").Value);
				}
				
				menuAdExitClickLink=currNode.Attributes.GetNamedItem("linkto").Value;
				print ("menu Exit link to "+menuAdExitClickLink);
				
			}
		}catch (System.Exception e){Debug.Log("balutm some Error in MenuExitad"+e);}
		//*******
		currNode = xmlDoc.SelectNodes("gameconfigs/g"+gameXML_ID)[0]; //g xml Idhere
		
		string st= currNode.Attributes.GetNamedItem("st").Value;
		string[] beha=st.Split('_');
		currNode = xmlDoc.SelectNodes("gameconfigs/promo")[0];
		
		// Any value other than "true" disables all ads-free handling for the rest of the run.
		if(currNode.Attributes.GetNamedItem("need").Value!="true"){
			closeAllAdsFreeFunctionality=true;
		}
		
		if(needMenuAd && beha[0]!=null  && (!isAdFreeExist()|| testingBuild)){
			ImageLoader.mee.loadImageForMenuAd(beha[0],menuAdImgPath);
		}
		// Clearing needMenuAd here lets the delayed menu load below run even when the mpad node
		// asked for an ad.
		if(isAdFreeExist()){
			needMenuAd=false;
			Debug.Log("Balutm Switched off all Ads Due to AdsFreeApp");
		}
		
		// "0" means no pages; a testing build then defaults the interstitial action to the menu
		// page.
		if(beha[1]!=null&& beha[1]!="0"){
			checkpages(beha[1],gameConfigs.ACTION_Chart);
		}else if(testingBuild){
			checkpages("1",gameConfigs.ACTION_Chart);
		}
		if(beha[2]!=null){checkpages(beha[2],gameConfigs.ACTION_Admob);
		}
		if(beha[3]!=null&& beha[3]!="0" ){checkpages(beha[3],gameConfigs.ACTION_AdsFree);
		}else if(testingBuild){
			// A testing build defaults the ads-free check to menu, level complete and level fail.
			checkpages("134",gameConfigs.ACTION_AdsFree);
		}
		
		
		XmlNode currNode2;
		if(ImageLoader.mee.isPortraitGame){
			currNode2 = xmlDoc.SelectNodes("gameconfigs/mg1")[0];
		}else{
			currNode2 = xmlDoc.SelectNodes("gameconfigs/mg2")[0];
		}
		moregameLinkNormal=currNode2.Attributes.GetNamedItem("linkto").Value;
		moregamelinkExit=currNode2.Attributes.GetNamedItem("exitlinkto").Value;
		
		if(!fromLocal){
			WebViewTest.mee.InitWebViewWithLinksMirono();
		}
		// Timers are reset here so that a changed AdmobTimer takes effect and the first ad check
		// passes immediately.
		requestAt=AdmobTimer-15;
		adshowenAt=-AdmobTimer;
		popUpTiming=Time.time;
		print("Pellato(TM) Adsetup_Version11 (19 March 2015), this Should Be ONE time only ***********balatm.requestAt:"+requestAt+"adshowenAt:"+adshowenAt);
		// Seeds the keys that showAdmobAd and the rating check compare against, without
		// overwriting stored values.
		if(!PlayerPrefs.HasKey(NoAdsDone)){
			PlayerPrefs.SetString(NoAdsDone,	"false");
		}
		if(!PlayerPrefs.HasKey("rated")){
			PlayerPrefs.SetString("rated",	"false");
		}
		// Only when no menu ad is pending does this object load the menu scene, after
		// ImageLoader's menuLevelLoadTime.
		if(!needMenuAd){
			Debug.Log("balutm No need menuAd going menu");
			Invoke("loadmenusomedelay",ImageLoader.mee.menuLevelLoadTime);
		}
		localnotif();
	}
	void loadmenusomedelay(){
		Application.LoadLevel(ImageLoader.mee.menuLevelName);
	}
	
	/// <summary>
	/// Wraps the coroutine so callers can report a click without starting it themselves; the result
	/// is only logged.
	/// </summary>
	public void clickstorePHP(string to,string typee){
		StartCoroutine(clickstore(to,typee));
	}
	IEnumerator clickstore(string to,string typee){
		
		WWW ww = new WWW ("http://gamestats.example/gamedownload/click.php?click_from="+gamePackageID+"&click_to="+to+"&click_type="+typee);
		yield return ww;
		if (ww.error == null) {
			print("balatm stored click to server.."+to+" "+typee);
		} else {
			print("Error at click to server.." + ww.error);
		}
		
	}
	
	/// <summary>
	/// Reports the install once; a failed request is logged and not retried, because the
	/// PlayerPrefs key has already been set.
	/// </summary>
	IEnumerator installstore(){
		WWW ww = new WWW ("http://gamestats.example/gamedownload/installcount.php?gamesid="+gamePackageID);
		yield return ww;
		if (ww.error == null) {
			print("balatm stored install to server..");
		} else {
			print("Error at install to server.." + ww.error);
		}
	}
	public void showAdFreeMessage(){
		if(!isInEditor){new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("ShowAdFreeMessage");}
	}
	public void shareWhatsapp(string msg){
		if(!isInEditor){new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("shareWhatsapp",msg);}
	}
	public void shareTwitter(string msg){
		if(!isInEditor){new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("shareTwitter",msg);}
	}
	public void shareFBMessenger(string msg){
		if(!isInEditor){new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("shareFBMessenger",msg);}
	}
	/// <summary>
	/// Asks the native side on every call; a reply longer than two characters means an ads-free app
	/// is installed. closeAllAdsFreeFunctionality overrides that to false, and the editor always
	/// gets false.
	/// </summary>
	public bool isAdFreeExist(){
		if(isInEditor){return false;}
		Debug.Log("balutm checking Adfreeexist...");
		string cccc=new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic<string>("isAdFreeExist");
		Debug.Log("balutm  Adfreeexist..."+cccc);
		bool retb=(cccc.Length>2);
		if(closeAllAdsFreeFunctionality){
			retb=false;
			Debug.Log("Balutm stopped all Adsfree Funcitonolaity Promo need = false");
		}
		return retb;
	}
	/// <summary>
	/// Shows a native toast; it does nothing in the editor, so the startup placeholder checks there
	/// appear only in the log.
	/// </summary>
	public void jarToast(string msgg){
		if(!isInEditor){new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("showUnityMsg",msgg);}
	}
	public void usePromoCode(string message, string codee){
		if(!isInEditor){new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("showPromoCode",message,codee);}
	}
	
	
	//*************************************
	
	
	
	
}//*************************
