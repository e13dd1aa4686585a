// Stand-in for the analytics service the scripts report to: not rebuilt, it logs each hit.
using UnityEngine;

public class Analytics
{
    public static Analytics gua = new Analytics();
    public void sendEventHit(string category, string action, string label, int value) =>
        Debug.Log("Analytics hit " + category + " " + action + " " + label + " " + value);
}
