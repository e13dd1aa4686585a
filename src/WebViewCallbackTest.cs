/*
 * Handles page loads in the normal more-games web view by reading the value after the first '=' in
 * the URL. The value "close" hides the web views; a longer value is treated as a store package id
 * and opened with an "_mgnormal" referrer.
 */
using UnityEngine;
using System;
using Kogarasi.WebView;
    internal class WebViewCallbackTest : IWebViewCallback
    {
        public void onLoadStart(string url)
        {
        	String[] urlParts=url.Split('=');
						// For a URL ending in "?a=close", urlParts[1] is "close". A value over 8
						// characters, such as "com.x.game", counts as a package id.
						if(urlParts.Length>1 && urlParts[1]=="close") {
								WebViewTest.mee.hidWebView();
						}else if(urlParts.Length>1 && urlParts[1]!=null && urlParts[1].Length >8) {
								// Loads are skipped while the view is hidden, as it is after
								// InitWebViewWithLinksMirono.
								if(WebViewTest.mee.webview.isVisible) {		
									gameConfigs.mee.clickstorePHP(urlParts[1],"mgnormal");
									Application.OpenURL("market://details?id="+urlParts[1]+"&referrer="+gameConfigs.gamePackageID+"_mgnormal");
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
