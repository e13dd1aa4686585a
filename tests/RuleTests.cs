// The rules, branches and error paths the jobs rest on, related cases grouped.
using System.Net;
using System.Net.Sockets;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Passes only when first occurs and its first index comes no later than the first index of
    /// then; a missing then gives -1, which fails the range.
    /// </summary>
    static void Before(string output, string first, string then) =>
        Assert.InRange(output.IndexOf(first), 0, output.IndexOf(then));

    [Fact]
    public void Config_BackupIsReadWhenTheRemoteFails()
    {
        // The later set lines overwrite the remote path with a missing file and add a good backup,
        // so the config can only come from the backup.
        var output = Game.Play(Game.Config(), "set gameConfigs.backupLink " + Game.Config(), "set gameConfigs.xmlPaths3 file:///nowhere/allcomman.xml",
            "set gameConfigs.xmlNameInResouse nothere", "wait 1");
        Assert.Contains("Balutm xml is loading from backup path", output);
        Assert.Contains("WebViewBehavior loads https://pages.example/mg2?id=com.promo.hidden", output);
        Assert.Contains("Toast: Check: Not Found nothere XML in Resource", output);

        // The text before the root tag makes both the remote and the backup copy invalid XML, yet
        // the menu still loads.
        var page = Game.Config(("<gameconfigs>", "Service Unavailable<gameconfigs>"));
        output = Game.Play(page, "set gameConfigs.backupLink " + page, "wait 2");
        Assert.Contains("Unity XMl Backup ERROR22: Data at the root level is invalid. Line 1, position 1.", output);
        Assert.Contains("LoadLevel Menu", output);
    }

    [Fact]
    public void AdSetup_PageDigitsTestingDefaultsAndPortrait()
    {
        // Testing and portrait are set before "wait" so that Awake already sees them.
        var output = Game.Play(Game.Config(("1_2_13r_4", "0_0_5_0")), "set gameConfigs.testingBuild true", "set ImageLoader.isPortraitGame true", "wait 1");
        Assert.Contains("balutm Action Others=Actionadmob", output);
        Assert.Contains("balutm Action Menu=Actionchartboost", output);
        // Three pages fall back to the ads-free action under these page digits.
        Assert.Equal(3, output.Split('\n').Count(line => line.EndsWith("=ActionAdsfree")));
        // Only img1 carries ?portrait in the config, so this line shows that the portrait image
        // was chosen.
        Assert.Contains("renlatia load menuad for Exit Image=" + Game.Image + "?portrait", output);
        Assert.Contains("WebViewBehavior loads https://pages.example/mg1", output);
    }

    [Fact]
    public void MenuPromo_OtherOrderFailedImageReferrerAndNoLink()
    {
        // The toast is logged half a second in, so the menu must load after that under this page
        // order.
        var output = Game.Play(Game.Config(("1_2_13r_4", "2_2_13r_4")), "wait 0.5", "call jarToast half", "wait 1");
        Before(output, "Toast: half", "LoadLevel Menu");

        // A missing image file makes WWW set error, and the menu still loads.
        output = Game.Play(Game.Config((Game.Image, "file:///nowhere/promo.png")), "wait 0.5");
        Assert.Contains("renlatia pic png NOT loaded IO=file:///nowhere/promo.png", output);
        Assert.Contains("LoadLevel Menu", output);

        output = Game.Play(Game.Config(($"img2=\"{Game.Image}\"", "img2=\"\"")), "wait 1.5");
        Assert.Contains("LoadLevel Menu", output);

        // &amp; decodes to & in the XML attribute, so the link already has a referrer; the exact
        // one-line count shows it opens once and unchanged.
        output = Game.Play(Game.Config(("id=com.promo.menu", "id=com.promo.menu&amp;referrer=ads")), "wait 1", Game.MenuPromoImage);
        Assert.Equal(1, output.Count("OpenURL market://details?id=com.promo.menu&referrer=ads"));

        // With an empty link, a tap reports "not found", opens nothing, and the menu loads only
        // after the tap.
        output = Game.Play(Game.Config(("linkto=\"market://details?id=com.promo.menu\"", "linkto=\"\"")), "wait 1", Game.MenuPromoImage, "call jarToast tapped", "wait 1.5");
        Assert.Contains("Analytics hit NewAd MenuAdNotfound  -1", output);
        Assert.DoesNotContain("OpenURL", output);
        Before(output, "Toast: tapped", "LoadLevel Menu");
    }

    [Fact]
    public void ExitPromo_ButtonsAndTheBackKey()
    {
        // Taps count y from the bottom, so y 50 lies near the bottom edge; GUI.Button tests it at
        // 720 − 50 = 670 from the top.
        var output = Game.Play(Game.Config(), "wait 1", Game.CloseMenuPromo, "key Escape", "key Escape", "key Escape", "tap 1100 50",
            "key Escape", "tap 640 50", "key Escape", "tap 100 50", "call jarToast after");
        Assert.Equal(4, output.Count("renlatia  menuImg shwthis"));
        Assert.Contains("renlatia rateit click\nOpenURL market://details?id=com.my.game\n", output);
        Assert.Contains("renlatia No click", output);
        // The quit stops the host, so "call jarToast after" is never read.
        Assert.EndsWith("renlatia Yes quit click\nApplication.Quit\n", output);
        Assert.DoesNotContain("MenuAdExitClicked", output);

        // With the exit promo not needed, the first Escape quits straight away.
        output = Game.Play(Game.Config(("<mpadexit need=\"true\"", "<mpadexit need=\"false\"")), "wait 1", Game.CloseMenuPromo, "key Escape");
        Assert.EndsWith("renlatia imagenotloaded exit quit now\nApplication.Quit\n", output);
    }

    [Fact]
    public void MoreGames_CloseHiddenLoadsAndNoWebview()
    {
        // A close link hides both pages without opening the hidden game, and a later Escape still
        // brings up the exit page.
        var output = Game.Play(Game.Config(), Game.ShowWebview, "wait 1", Game.CloseMenuPromo, "call moreGames", "link https://pages.example/mg2?do=close", "key Escape");
        Assert.DoesNotContain("com.promo.hidden&referrer", output);
        Assert.Contains("WebViewBehavior loads https://pages.example/mg2?do=close\nWebViewBehavior hidden\nWebViewBehavior2 hidden", output);
        Assert.Contains("unity EEEEEEEEEEEEEscape clicked\nWebViewBehavior2 shown", output);

        // Without ShowWebview, moreGames opens the linktomgto store URL instead of a page.
        output = Game.Play(Game.Config(), "wait 1", Game.CloseMenuPromo, "call moreGames");
        Assert.Contains("OpenURL https://store.example/dev?id=1234", output);
    }

    [Fact]
    public void ExitPage_NoRateitAPackageAndTheBackKeyOverTheMoreGamesPage()
    {
        var output = Game.Play(Game.Config(), Game.ShowWebview, "wait 1", Game.CloseMenuPromo, "key Escape", "link https://pages.example/exit2?answer=no",
            "key Escape", "link https://pages.example/exit2?answer=rateit", "key Escape", "link https://pages.example/exit2?id=com.promo.other",
            "call moreGames", "key Escape");
        // Three Escape presses are counted; the last one comes while the more-games page is shown.
        Assert.Equal(3, output.Count("unity EEEEEEEEEEEEEscape clicked"));
        // The rateit answer hides the exit page and opens the game's own store page.
        Assert.Contains("WebViewBehavior2 hidden\nOpenURL market://details?id=com.my.game\n", output);
        Assert.Contains("OpenURL market://details?id=com.promo.other&referrer=com.my.game_mgexit", output);
        Assert.Contains("click_to=com.promo.other&click_type=mgexit", Game.Requests.Last());
        Assert.Contains("unity Hidinggg clicked hidWebView\nWebViewBehavior hidden\nWebViewBehavior2 hidden", output);
    }

    [Fact]
    public void PageActions_AdmobOncePerTimerWithTheNextRequestedAndTheRatingBetween()
    {
        // The jar class shows an ad only if LOADADMOB has run since the last show, so the second
        // "Admob ad shown" depends on the reload being requested during the 45 s wait; the rating
        // time is cut to 30 s.
        var output = Game.Play(Game.Config(("1_2_13r_4", "1_2_13_4")), "set gameConfigs.ratingTimeInSec 30", "wait 1", Game.CloseMenuPromo,
            "call runActions menupage", "wait 31", "call runActions levelcompletpage", "call runActions levelcompletpage",
            "call jarToast waiting", "wait 45", "call jarToast due", "wait 15", "call runActions levelcompletpage");
        Assert.Equal(2, output.Count("Admob ad shown"));
        Assert.Equal(1, output.Count("Rating popup shown"));
        // The reload request is the last line before the "due" toast, so it came during the 45 s
        // wait.
        Before(output, "Toast: waiting", "balatm requesteddd admob...\nToast: due");
    }

    [Fact]
    public void PageActions_RotationTurnsToTheInterstitial()
    {
        // Each 91 s wait leaves more than 90 s between the page actions.
        var output = Game.Play(Game.Config(), "wait 1", Game.CloseMenuPromo, "call runActions menupage", "wait 91",
            "call runActions levelcompletpage", "call runActions levelcompletpage", "wait 91", "call runActions levelcompletpage");
        Assert.Equal(1, output.Count("SendMessage showInterstitial has no receiver!"));
        Assert.Equal(2, output.Count("Admob ad shown"));
        // The interstitial is asked for between the two admob shows.
        Assert.InRange(output.IndexOf("SendMessage showInterstitial"), output.IndexOf("Admob ad shown"), output.LastIndexOf("Admob ad shown"));
    }

    [Fact]
    public void PageActions_AdsFreeOnItsPageAndNothingInTheEditor()
    {
        var output = Game.Play(Game.Config(), "wait 1", Game.CloseMenuPromo, "call runActions menupage", "call jarToast fail", "call runActions levelfailpage");
        // The text before the toast belongs to the menu page, and the text after it to the
        // level-fail page.
        var pages = output.Split("Toast: fail");
        Assert.DoesNotContain("checkAdFreeNeed", pages[0]);
        Assert.Contains("Balutm checkAdFreeNeed False", pages[1]);

        // With isInEditor set, page actions and share calls never reach the jar, which is not even
        // set up.
        output = Game.Play(Game.Config(), "set gameConfigs.isInEditor true", "wait 1", Game.CloseMenuPromo, "call runActions menupage", "call shareWhatsapp hi");
        Assert.Contains("runActions..You Don't Have Mobile..?menupage", output);
        Assert.DoesNotContain("Admob", output);
        Assert.DoesNotContain("Shared on", output);
        Assert.DoesNotContain("Jar set up", output);
    }

    [Fact]
    public void ClickTracking_UnreachableServerGivesAnErrorLine()
    {
        // Starting and then stopping a listener yields a loopback port with nothing listening;
        // used as the proxy, it makes both the install request and the click request fail to
        // connect.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        closed.Stop();
        var output = Game.Run(Game.Inspector(Game.Config()) + "wait 1\n" + Game.MenuPromoImage + "\nwait 0.1", "http://" + closed.LocalEndpoint);
        Assert.Contains("Error at install to server..", output);
        Assert.Contains("Error at click to server..", output);
    }
}
