// Stand-in for the game's Android jar (class com.example.passmsg.MainActivity, reached by name through
// AndroidJavaClass): ads, rating dialog, toasts and sharing are not rebuilt; each method logs what it does.
using UnityEngine;

namespace com.example.passmsg
{
    public static class MainActivity
    {
        static string adUnit;
        static bool adLoaded;
        // The package of the installed ad-free app: none. Only a test may set it otherwise.
        public static string adFreeApp = "";

        public static void showUnityMsg(string msg) => Debug.Log("Toast: " + msg);
        public static void SetIDsToJar(string adMobId, string gameName)
        {
            adUnit = adMobId;
            Debug.Log("Jar set up for " + gameName);
            LOADADMOB();
        }
        public static void LOADADMOB()
        {
            adLoaded = true;
            Debug.Log("Admob ad loaded for " + adUnit);
        }
        public static string SHOWADMOB()
        {
            if (!adLoaded) return "no";
            adLoaded = false;
            Debug.Log("Admob ad shown");
            return "shown";
        }
        public static void SHOWRATING() => Debug.Log("Rating popup shown");
        public static void GPLUS(string show) => Debug.Log("G+ bar shown: " + show);
        public static string getReferrernow() => "";
        public static void ShowAdFreeMessage() => Debug.Log("Ad-free message shown");
        public static void shareWhatsapp(string msg) => Debug.Log("Shared on WhatsApp: " + msg);
        public static void shareTwitter(string msg) => Debug.Log("Shared on Twitter: " + msg);
        public static void shareFBMessenger(string msg) => Debug.Log("Shared on FB Messenger: " + msg);
        public static void showPromoCode(string message, string code) => Debug.Log("Promo code " + code + ": " + message);
        public static string isAdFreeExist() => adFreeApp;
    }
}
