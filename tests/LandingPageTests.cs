/*
 * Checks where the landing page goes once its logo has played. The stored user id, the server's
 * fake accounts, the online flag and the remote auto_register resource decide whether it loads
 * MainMenu or InsertName, or adds the need-connection scene. Scene wires the logo and gives the
 * page a random seeded with 3. That lets GeneratedNames predict the auto-registered names and lets
 * tests take them in advance through AddAccount. The coin tests check that the local and server
 * white coin counts end up equal.
 */
using System.Linq;
using EbFightAPI;
using UnityEngine;
using Xunit;

public class LandingPageTests : SceneTest
{
    private static LandingPage Scene(bool auto_register = false)
    {
        Make("Kongregate", typeof(KongregateGameObject));
        // The flag lives in the analytics remote resources, so it has to be set before the page is
        // made and starts.
        KongregateAPI.GetAPI().Analytics.remote_resources_["auto_register/auto_register"] = auto_register;
        GameObject logo = Make("Logo", typeof(Animation));
        LandingPage page = Make("LandingPage", typeof(LandingPage)).GetComponent<LandingPage>();
        page.logo_sprite_ = logo;
        page.logo_animation_ = logo.GetComponent<Animation>();
        page.mRandom = new System.Random(3);
        return page;
    }

    private static void RunUntilLevel()
    {
        // Five frames of 0.1 seconds, half a second in all, are too short for the logo, so no
        // level may be loaded yet. The loop then gives up after 20 more frames rather than spin
        // forever.
        Run(5);
        Assert.Null(Application.loadedLevelName); // the logo is still playing
        for (int i = 0; i < 20 && Application.loadedLevelName == null; i++) Run(1);
    }

    private static Account AddAccount(string user_id, string token, long white_coins)
    {
        Account account = new Account { token_ = token, player_ = new EbFightAPI.Player { UserId = user_id, Username = "user" + user_id, WhiteCoins = white_coins } };
        // Registering the account by user id makes it visible to the page's server calls. The
        // SceneTest constructor clears these accounts between tests.
        ServerAPI.accounts_[user_id] = account;
        return account;
    }

    // The names that the page's random, seeded with 3, makes one after another.
    private static string[] GeneratedNames(int count)
    {
        const string chars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        System.Random random = new System.Random(3);
        return Enumerable.Range(0, count).Select(i => "DD_" + new string(Enumerable.Range(0, 6).Select(j => chars[random.Next(chars.Length)]).ToArray())).ToArray();
    }

    [Theory]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void KnownUserRefusedOrOfflineGoesToMainMenuWithoutSync(bool online, bool refused)
    {
        // Online, the test expects the server popup for this mobile-token account to be shown and
        // closed; offline, no popup appears. In both cases the page loads MainMenu and the 50
        // server coins are not copied to the local count.
        AddAccount("7", "mobile", 50);
        ServerAPI.online_ = online;
        Data.SetValue("user_id", "7");
        Scene();
        RunUntilLevel();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(refused, Host.Log.Contains("Server popup closed"));
        Assert.Equal(0, Data.GetInt("white_coins"));
    }

    [Fact]
    public void NewUserWithoutAutoRegistrationInsertsAName()
    {
        Scene();
        RunUntilLevel();
        Assert.Equal("InsertName", Application.loadedLevelName);
    }

    [Fact]
    public void AutoRegistrationRetriesATakenNameThenSavesThePlayer()
    {
        string[] names = GeneratedNames(2);
        // Account 1 holds the first name the seed makes, so the page must try again with the
        // second. It saves that name together with the id mobile_2.
        AddAccount("1", "mobile", 0).player_.Username = names[0];
        Scene(true);
        RunUntilLevel();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(names[1], Data.GetString("user_name"));
        Assert.Equal("mobile_2", Data.GetString("user_id"));
        Assert.Equal(0, Data.GetInt("white_coins"));
        Assert.Equal("game_plays {}", KeenClient.sent_events_.Last());
    }

    [Fact]
    public void AutoRegistrationGivesUpAfterFiveTakenNames()
    {
        string[] names = GeneratedNames(5);
        // All five first names are taken, so after five tries the page falls back to manual name
        // entry.
        for (int i = 0; i < 5; i++) AddAccount("taken" + i, "mobile", 0).player_.Username = names[i];
        Scene(true);
        RunUntilLevel();
        Assert.Equal("InsertName", Application.loadedLevelName);
    }

    [Fact]
    public void RegistrationWithoutConnectionAddsTheNeedConnectionScene()
    {
        ServerAPI.online_ = false;
        Scene(true);
        // The test polls for the need-connection scene for up to 20 frames instead of waiting for
        // a level, since none loads while offline.
        for (int i = 0; i < 20 && GameObject.Find("Framework/Scenes/NeedConnectionScene/Root") == null; i++) Run(1);
        Assert.NotNull(GameObject.Find("Framework/Scenes/NeedConnectionScene/Root"));
        Assert.Null(Application.loadedLevelName);
    }

    [Theory]
    [InlineData(80, 80)]
    [InlineData(10, 50)]
    public void AuthenticationKeepsTheLargerCoinCountAndSyncsIt(long local_coins, long kept_coins)
    {
        // The server holds 50 coins. With 80 locally the server is raised to 80; with 10 locally
        // the local count is raised to 50. Both sides keep the larger value.
        Account account = AddAccount("7", "TestUser2", 50);
        Data.SetValue("user_id", "7");
        Data.SetValue("white_coins", local_coins);
        Scene();
        RunUntilLevel();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(kept_coins, account.player_.WhiteCoins);
        Assert.Equal(kept_coins, Data.GetInt("white_coins"));
    }

    [Fact]
    public void KongregateParamsAuthenticateThePlayer()
    {
        AddAccount("9", "kong-token", 40);
        // Authentication from these params finishes within the call, with no frames run. MainMenu
        // loads at once and the server's 40 coins are copied locally.
        Scene().GetKongragateParams("9", "user9", "kong-token");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(40, Data.GetInt("white_coins"));
    }
}
