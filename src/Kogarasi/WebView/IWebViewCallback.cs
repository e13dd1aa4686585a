/*
 * Declares the three page-load notifications that a web view passes to its callback, each with the
 * page URL.
 */
namespace Kogarasi.WebView
{
    public interface IWebViewCallback
    {
        void onLoadStart(string url);
        void onLoadFinish(string url);
        void onLoadFail(string url);
    }
}
