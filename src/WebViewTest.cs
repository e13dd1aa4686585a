/*
 * Sets up two web views on this object, a normal more-games page and an exit page, and shows them
 * on request. InitWebViewWithLinksMirono must run before myStart or myStart2: it loads each
 * gameConfigs URL, hides the view and attaches its callback, and it does nothing in the editor.
 * The callbacks reach back through the static mee to hide views or quit. Showing a view sets
 * ismoreGamesShowing and sends onWebViewShow to this object's components; hidWebView clears the
 * flag and sends onWebViewHide.
 */
using UnityEngine;
using Kogarasi.WebView;
public class WebViewTest : MonoBehaviour {

		private WebViewCallbackTest m_callback;
		private WebViewCallbackTest2 m_callback2;
		public  static bool ismoreGamesShowing=false;
		public WebViewBehavior webview;
		public WebViewBehavior2 webview2;
		public static WebViewTest mee;
		public void Start() {
				mee=this;
		}

		public void InitWebViewWithLinksMirono() {

			if(!gameConfigs.mee.isInEditor) {
				m_callback = new  WebViewCallbackTest();
			m_callback2=new WebViewCallbackTest2();
				
				// GetComponent returns null when the component is not attached, which skips that
				// view's setup.
				webview=GetComponent<WebViewBehavior>();	
					
				if (webview != null) {
						Debug.Log("Renlatia new tracking Webview "+ gameConfigs.moregameLinkNormal);
						webview.LoadURL(gameConfigs.moregameLinkNormal);
						
						webview.SetVisibility(false);
						webview.setCallback(m_callback);

				}
				

					webview2=GetComponent<WebViewBehavior2>();	
						
					if (webview2 != null) {
						
							webview2.LoadURL(gameConfigs.moregamelinkExit);
							
							webview2.SetVisibility(false);
							webview2.setCallback(m_callback2);
					
					}

				}else {
						Debug.Log("Renlatia Nowebview in Editor..");
				}
	}

		public void myStart()
		{
				if (webview != null) {
						webview.SetVisibility(true);
						webview.setCallback(m_callback);
						
						ismoreGamesShowing=true;
					// The argument is true for the normal page; myStart2 sends false for the exit
					// page.
					gameObject.SendMessage("onWebViewShow", true);
				}
		}

		public void hidWebView() {
			ismoreGamesShowing=false;
				// Both views are hidden whichever one is showing.
				webview.SetVisibility(false);
				webview2.SetVisibility(false);
				ismoreGamesShowing=false;
				gameObject.SendMessage("onWebViewHide");
		}

	 public void myStart2()
		{
				if (webview2 != null) {
						webview2.SetVisibility(true);
						webview2.setCallback(m_callback2);
						ismoreGamesShowing=true;
						gameObject.SendMessage("onWebViewShow",false);
				}else {
						// With no exit view, an exit request quits the app directly.
						Debug.Log("Renlatia unity Cannot show null exit page Quit now...");
						Application.Quit();
				}
		}

		public void quietme() {
				Application.Quit();
		}
}
