// Stand-ins for the native web view plugin's two behaviours: not a web view. LoadURL logs the URL and,
// once a callback is set, hands it on as a page that navigates: onLoadStart, then onLoadFinish.
using Kogarasi.WebView;
using UnityEngine;

public abstract class WebViewStandIn : MonoBehaviour
{
    IWebViewCallback callback;
    string navigating;
    public bool isVisible { get; private set; }

    public void LoadURL(string url)
    {
        Debug.Log(GetType().Name + " loads " + url);
        navigating = url;
        Navigate();
    }
    public void SetVisibility(bool visible)
    {
        isVisible = visible;
        Debug.Log(GetType().Name + (visible ? " shown" : " hidden"));
    }
    public void setCallback(IWebViewCallback webViewCallback)
    {
        callback = webViewCallback;
        Navigate();
    }
    void Navigate()
    {
        if (callback == null || navigating == null) return;
        var url = navigating;
        navigating = null;
        callback.onLoadStart(url);
        callback.onLoadFinish(url);
    }
}

public class WebViewBehavior : WebViewStandIn { }
public class WebViewBehavior2 : WebViewStandIn { }
