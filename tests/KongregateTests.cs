/*
 * Checks the Kongregate SDK wrapper as a scene object. StartKongregate adds the
 * KongregateGameObject and fetches the API. Each test then drives frames, host messages or focus
 * changes, and reads the API's fields, its settings and the host log. The stored launch flag
 * decides whether analytics are deferred. Readiness only comes once a frame has run, so the
 * assertions are ordered around the Run calls.
 */
using UnityEngine;
using Xunit;

public class KongregateTests : SceneTest
{
    private static KongregateAPI StartKongregate()
    {
        Make("Kongregate", typeof(KongregateGameObject));
        return KongregateAPI.GetAPI();
    }

    [Fact]
    public void FirstLaunchRecordsItAndSetsUpTheSdk()
    {
        KongregateAPI api = StartKongregate();
        // Off Android, the test expects the Crashlytics start call to be logged as skipped rather
        // than made.
        Assert.Contains("No Android here: com.crashlytics.android.Crashlytics.start is not called", Host.Log);
        Assert.True(PlayerPrefs.HasKey("KongHasLaunched"));
        Assert.False(KongregateAPI.Settings.DeferAnalytics);
        Assert.Equal("m.kongregate.com", KongregateAPI.Settings.ApiDomain);
        Assert.Equal("YOUR_ADJUST_EVENT_TOKEN", KongregateAPI.Settings.AdjustEventTokenMap["sale"]);
        Assert.False(api.Mobile.button_visible_);
        // Readiness needs one frame and the API is not ready before it. On a first launch,
        // analytics stay unstarted even after it.
        Run(1);
        Assert.True(api.IsReady());
        Assert.False(api.Analytics.started_);
    }

    [Fact]
    public void LaterLaunchDefersAnalyticsUntilReady()
    {
        // Presetting the launch flag makes this a later launch, which the test expects to turn
        // DeferAnalytics on. Analytics then start on the first frame, once the API is ready.
        PlayerPrefs.SetInt("KongHasLaunched", 1);
        KongregateAPI api = StartKongregate();
        Assert.True(KongregateAPI.Settings.DeferAnalytics);
        Assert.False(api.Analytics.started_);
        Run(1);
        Assert.True(api.Analytics.started_);
    }

    [Fact]
    public void EachEventIsHandledThenPassedBack()
    {
        KongregateAPI api = StartKongregate();
        GameObject count = Make("Count", typeof(tk2dTextMesh));
        Make("MainCamera", typeof(MainMenu)).GetComponent<MainMenu>().notification_text_mesh_ = count;
        api.Services.user_id_ = 42;
        api.Services.guest_ = false;
        api.Services.notification_count_ = 3;
        // The two frames deliver the ready and inventory events first, which fixes the first two
        // entries of received_.
        Run(2);
        Assert.Contains("Kongregate inventory received, has gun: False", Host.Log);
        string[] events = { "KONG_API_EVENT_USER_CHANGED", "KONG_API_EVENT_RECEIPT_VERIFICATION_COMPLETED", "KONG_API_EVENT_NOTIFICATION_COUNT_UPDATED", "SOME_OTHER_EVENT" };
        // Events are sent by name through the host. The unknown last name checks that an event
        // with no handler is still recorded.
        foreach (string name in events) Host.UnitySendMessage("Kongregate", "HandleKongregateEvent", name);
        Run(1);
        Assert.Contains("user 42 is not a guest", Host.Log);
        Assert.Contains("Receipt verification complete: no purchase is pending", Host.Log);
        Assert.Equal("3", Shown(count));
        Assert.Equal(new[] { "KONG_API_EVENT_READY", "KONG_API_EVENT_USER_INVENTORY" }, api.received_.GetRange(0, 2));
        // The four sent names must close received_, in the order they were sent.
        Assert.Equal(events, api.received_.GetRange(api.received_.Count - 4, 4));
    }

    [Fact]
    public void FocusPausesTheSdkAndTheWindowOpensOnlyOnceReady()
    {
        KongregateAPI api = StartKongregate();
        GameObject kongregate = GameObject.Find("Kongregate");
        kongregate.SendMessage("OnApplicationFocus", false);
        Assert.True(api.paused_);
        kongregate.SendMessage("OnApplicationFocus", true);
        Assert.False(api.paused_);
        // This first call comes before any frame has run. After two frames nothing has opened, so
        // a request made before readiness is dropped rather than queued.
        kongregate.GetComponent<KongregateGameObject>().OpenKongregateWindow();
        Run(2);
        Assert.DoesNotContain("Kongregate Window is opening", Host.Log);
        kongregate.GetComponent<KongregateGameObject>().OpenKongregateWindow();
        Run(1);
        Assert.Contains("Kongregate Window is opening", Host.Log);
        Assert.Contains("Kongregate Window is closed", Host.Log);
    }
}
