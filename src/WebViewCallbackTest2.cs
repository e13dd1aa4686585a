/*
 * Handles page loads in the exit web view, choosing an action from the value after the first '='
 * in the URL. "yes" quits, "no" hides the view, and "rateit" hides it and opens this game's store
 * page. Any other value over eight characters opens that package's store page with an "_mgexit"
 * referrer while the view is visible.
 */
using UnityEngine;
using System;
using Kogarasi.WebView;

    internal class WebViewCallbackTest2 : IWebViewCallback
    {
        public void onLoadStart(string url)
        {
					// The default of "" means a URL without '=' matches no branch, since its
					// Length is 0.
					string gotoMarket="";
					String[] urlParts=url.Split('=');
					if(urlParts.Length>1) {
						gotoMarket=urlParts[1];
					}
					
						if(gotoMarket=="yes"  ) {
								WebViewTest.mee.quietme();
						}else if(gotoMarket=="no") {
										// This clears the shared flag that myStart2 sets, along
										// with hiding the view.
										WebViewTest.mee.webview2.SetVisibility(false);
									 WebViewTest.ismoreGamesShowing=false;
						}else if(gotoMarket=="rateit") {
								WebViewTest.mee.webview2.SetVisibility(false);
									 WebViewTest.ismoreGamesShowing=false;
							Application.OpenURL("market://details?id="+gameConfigs.gamePackageID);
						}else if(gotoMarket.Length >8) {
								// Loads are ignored while the exit view is hidden.
								if(WebViewTest.mee.webview2.isVisible) {		
									gameConfigs.mee.clickstorePHP(gotoMarket,"mgexit");
									Application.OpenURL("market://details?id="+gotoMarket+"&referrer="+gameConfigs.gamePackageID+"_mgexit");
								}
						}
        }

        public void onLoadFinish(string url)
        {
        }

        public void onLoadFail(string url)
        {
        }
    }
