// One test a job of shared/JOBS.md, run from the example as the game's first scene holds the scripts.
using Xunit;

/// <summary>
/// Each test starts a fresh host process through Game, so no scene state carries over; Game's
/// assembly setting runs the tests one at a time because they share Game.Requests.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartUp_ChecksTheSettingsAndFallsBackToTheLocalConfig()
    {
        // No set lines come first, so the scripts run on whatever values they hold before any
        // Inspector input; Single also checks that the stats listener got exactly one request.
        var output = Game.Run("wait 2");
        Assert.Equal(7, output.Split('\n').Count(line => line.StartsWith("Toast: Check:")));
        Assert.Contains("Unity XMl Backup ERROR22", output);
        Assert.Contains("Jar set up for yourgamename", output);
        Assert.Contains("LoadLevel EnterUrMenupageName", output);
        // " loads " appears only when a web view is given a URL, so no page was loaded.
        Assert.DoesNotContain(" loads ", output);
        Assert.Contains("/installcount.php?gamesid=YouPackageName ", Game.Requests.Single());
    }

    [Fact]
    public void AdSetup_FillsThePageActionsAndLoadsTheMoreGamesPagesHidden()
    {
        // One second is 50 frames at the engine's 0.02 s frame time, enough for the config and
        // both promo images to load.
        var output = Game.Play(Game.Config(), "wait 1");
        Assert.Contains("balutm Action Ingame=Actionchartboost", output);
        Assert.Contains("balutm Action Menu=Actionadmob", output);
        Assert.Contains("balutm Action LevelComplete=Actionadmob", output);
        Assert.Contains("balutm Action Levelfail=ActionAdsfree", output);
        // The embedded newline checks that the page is hidden on the line right after it loads.
        Assert.Contains("WebViewBehavior loads https://pages.example/mg2?id=com.promo.hidden\nWebViewBehavior hidden", output);
        Assert.Contains("WebViewBehavior2 loads https://pages.example/exit2\nWebViewBehavior2 hidden", output);
        // Count matches whole trimmed lines, so the menu image is loaded exactly once.
        Assert.Equal(1, output.Count("renlatia load menuad Image=" + Game.Image));
        // 86400 s is one day.
        Assert.Contains("Notification in 86400s", output);
        Assert.DoesNotContain("OpenURL", output);
        Assert.DoesNotContain("LoadLevel", output);
    }

    [Fact]
    public void MenuPromo_CloseButtonLoadsTheMenu()
    {
        // The tap at 1200, 680 is the close button of the menu promo.
        var output = Game.Play(Game.Config(), "wait 1", Game.CloseMenuPromo);
        Assert.Contains("Analytics hit NewAd MenuAdClosed  -1", output);
        Assert.Contains("LoadLevel Menu", output);
        Assert.DoesNotContain("MenuAdClick", output);
    }

    [Fact]
    public void ExitPromo_BackKeyShowsItAndATapOpensItsLink()
    {
        var output = Game.Play(Game.Config(), "wait 1", Game.CloseMenuPromo, "key Escape", Game.MenuPromoImage);
        Assert.Contains("renlatia  menuImg shwthis", output);
        // The referrer is the gamePackageName value set by the Inspector lines, com.my.game,
        // followed by _menuadExit.
        Assert.Contains("OpenURL market://details?id=com.promo.exit&referrer=com.my.game_menuadExit", output);
        Assert.Contains("click_to=com.promo.exit&click_type=menuadExit", Game.Requests.Last());
    }

    [Fact]
    public void MoreGames_ShowsThePageAndOpensAGameFromIt()
    {
        // ShowWebview is a set line, so it has to come before "wait", the first other command,
        // which wakes the scene.
        var output = Game.Play(Game.Config(), Game.ShowWebview, "wait 1", Game.CloseMenuPromo,
            "call moreGames", "link https://pages.example/mg2?id=com.promo.game");
        Assert.Contains("WebViewBehavior shown", output);
        Assert.Contains("OpenURL market://details?id=com.promo.game&referrer=com.my.game_mgnormal", output);
        Assert.Contains("click_to=com.promo.game&click_type=mgnormal", Game.Requests.Last());
    }

    [Fact]
    public void ExitPage_BackKeyShowsItAndYesQuits()
    {
        // The yes answer reaches Application.Quit inside the link command, so the host never reads
        // the final call and the output ends on the quit line.
        var output = Game.Play(Game.Config(), Game.ShowWebview, "wait 1", Game.CloseMenuPromo,
            "key Escape", "link https://pages.example/exit2?answer=yes", "call jarToast after");
        Assert.Contains("WebViewBehavior2 shown", output);
        Assert.EndsWith("Application.Quit\n", output);
    }

    [Fact]
    public void PageActions_MenuPageShowsAdmobAndReportsThePage()
    {
        var output = Game.Play(Game.Config(), "wait 1", Game.CloseMenuPromo, "call runActions menupage");
        Assert.Contains("Admob ad shown", output);
        Assert.Contains("G+ bar shown: false", output);
        Assert.Contains("Analytics hit pagesn Menu  -1", output);
        // The host logs this line when no script on the object has a method with that name.
        Assert.Contains("SendMessage onMenuPageAdEvent has no receiver!", output);
    }

    [Fact]
    public void JarCalls_ReachTheJar()
    {
        var output = Game.Play(Game.Config(), "wait 1", "call shareWhatsapp hi", "call shareTwitter hi", "call shareFBMessenger hi",
            "call usePromoCode Save CODE1", "call showAdFreeMessage", "call hideGplusBar", "call jarToast hello", "call isAdFreeExist");
        Assert.Contains("Shared on WhatsApp: hi\nShared on Twitter: hi\nShared on FB Messenger: hi\nPromo code CODE1: Save\n"
            + "Ad-free message shown\nG+ bar shown: false\nToast: hello\n", output);
        // The host logs the return value of any call whose method is not void.
        Assert.Contains("isAdFreeExist returned False", output);
    }

    [Fact]
    public void ClickTracking_AMenuPromoTapReportsTheClickAndOpensTheLinkWithAReferrer()
    {
        // The extra 0.1 s gives five frames for the click request to go out; the request line
        // holds the absolute URL because it was sent through the http_proxy listener.
        var output = Game.Play(Game.Config(), "wait 1", Game.MenuPromoImage, "wait 0.1");
        Assert.Equal("GET http://gamestats.example/gamedownload/click.php?click_from=com.my.game&click_to=com.promo.menu&click_type=menuad HTTP/1.1",
            Game.Requests.Last());
        Assert.Contains("balatm stored click to server..com.promo.menu menuad", output);
        // The embedded newline checks that the menu loads right after the link opens.
        Assert.Contains("OpenURL market://details?id=com.promo.menu&referrer=com.my.game_menuad\nLoadLevel Menu", output);
    }
}
