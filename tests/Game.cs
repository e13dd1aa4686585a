// Starts the example host (example/) as a device starts the game: a process of its own, so each run begins
// on a fresh scene, with the stats server's host pointed at a loopback listener through http_proxy.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    // Taps on the 1280 x 720 screen: the menu promo's close button, and the middle of a full-screen promo image.
    public const string CloseMenuPromo = "tap 1200 680", MenuPromoImage = "tap 640 400";
    // The Inspector value that shows the more-games and exit pages as web pages.
    public const string ShowWebview = "set gameConfigs.showWebview true";
    static readonly string dir = Directory.CreateTempSubdirectory("adsetup-tests").FullName;
    public static readonly string Image = Write("promo.png", "");
    static int configs;
    // The request lines the stats server got in the last run.
    public static readonly List<string> Requests = new();
    static readonly TcpListener stats = Listen();

    public static string Config(params (string, string)[] changes)
    {
        var xml = $"""
            <gameconfigs>
              <mpad need="true" img1="{Image}?portrait" img2="{Image}" linkto="market://details?id=com.promo.menu" linktomgto="https://store.example/dev?id=1234" />
              <mpadexit need="true" img1="{Image}?portrait" img2="{Image}" linkto="market://details?id=com.promo.exit" />
              <g1 st="1_2_13r_4" />
              <promo need="true" />
              <mg1 linkto="https://pages.example/mg1" exitlinkto="https://pages.example/exit1" />
              <mg2 linkto="https://pages.example/mg2?id=com.promo.hidden" exitlinkto="https://pages.example/exit2" />
            </gameconfigs>
            """;
        foreach (var (from, to) in changes) xml = xml.Replace(from, to);
        return Write("config" + configs++ + ".xml", xml);
    }

    // The Inspector values of a game that filled them in, then the commands.
    public static string Play(string config, params string[] commands) => Run(Inspector(config) + string.Join("\n", commands));

    public static string Inspector(string config) => $"""
        set gameConfigs.xmlPaths3 {config}
        set gameConfigs.testingBuild false
        set gameConfigs.gameName mygame
        set gameConfigs.adMobID ad-unit-1
        set gameConfigs.gameXML_ID 1
        set gameConfigs.caption Play it
        set gameConfigs.description A game
        set gameConfigs.shareIconLink icon.png
        set ImageLoader.menuLevelName Menu
        set ImageLoader.gamePackageName com.my.game

        """;

    public static string Run(string input, string proxy = null)
    {
        Requests.Clear();
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["http_proxy"] = proxy ?? "http://" + stats.LocalEndpoint;
        using var game = Process.Start(start);
        game.StandardInput.Write(input);
        game.StandardInput.Close();
        var output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        return output;
    }

    public static int Count(this string output, string line) => output.Split('\n').Count(l => l.TrimEnd() == line);

    static string Write(string name, string text)
    {
        var path = Path.Combine(dir, name);
        File.WriteAllText(path, text);
        return new Uri(path).AbsoluteUri;
    }

    static TcpListener Listen()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                using var client = listener.AcceptTcpClient();
                var request = new StreamReader(client.GetStream());
                lock (Requests) Requests.Add(request.ReadLine());
                while (request.ReadLine() is { Length: > 0 }) { }
                client.GetStream().Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }
}
