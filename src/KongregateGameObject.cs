/*
 * Sets up the Kongregate mobile API on Android and relays its events to the rest of the game.
 * OnEnable does the setup: it starts Crashlytics through JNI, fills KongregateAPI.Settings,
 * initializes the API, registers HandleKongregateEvent as the event listener and hides the
 * built-in button. Credentials come from a KongregateConstants type found by reflection, with
 * fixed fallbacks when it is absent. Incoming events update the cached user id, guest flag, auth
 * token and inventory flags. OnApplicationFocus passes pause and resume on to the API.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class KongregateGameObject : MonoBehaviour
{

    /// <summary>
    /// User id, guest flag and auth token are copied from the API on the user-changed and
    /// auth-token-changed events.
    /// </summary>
    private string mAuthToken;
    private long mUserId;
    private bool mGuest;
    private bool mRecentPurchase;
    private bool mPurchaseReady;
    /// <summary>
    /// Set on the inventory event from whether the item list contains "promo-gun"; mInventory marks
    /// that a list has arrived.
    /// </summary>
    private bool mHasGun;
    private bool mInventory;
    private static Dictionary<string, int> dt;
    private string mCustomStatId = "Score";
    private string mCustomStatValue = "10";

    void OnEnable()
    {
        Debug.Log("Starting Crashlytics");
        // The using blocks dispose each Java wrapper once "start" has been called with the current
        // activity.
        using(AndroidJavaClass unityPlayer =  new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using(AndroidJavaClass crashlyticsCore = new AndroidJavaClass("com.crashlytics.android.Crashlytics"))
        {
            crashlyticsCore.CallStatic("start", activity);
            Debug.Log("Crashlytics should've started");
        }
        // On first launch the key is stored and analytics run at once. On every later launch they
        // are deferred, and the ready event starts them.
        if ((!PlayerPrefs.HasKey("KongHasLaunched"))) {
            PlayerPrefs.SetInt("KongHasLaunched", 1);
            Debug.Log("KongHasLaunched is false");
        } else {
            Debug.Log("KongHasLaunched is true: enabling deferred analytics");
            KongregateAPI.Settings.DeferAnalytics = true;
        }
        KongregateAPI.Settings.WebEnabled = true;
        KongregateAPI.Settings.Debug = false;
        KongregateAPI.Settings.ButtonCalcScreenCoordinates = true;
        KongregateAPI.Settings.ApiDomain = GetAPIDomain ();
        KongregateAPI.Settings.KeenProjectId = GetKeenProjectId();
        KongregateAPI.Settings.KeenWriteKey = GetKeenWriteKey();
        KongregateAPI.Settings.AdjustAppToken = "YOUR_ADJUST_APP_TOKEN";
        KongregateAPI.Settings.AdjustEnvironment = "production";
        Dictionary<string, object> map = new Dictionary<string, object>(){{"sale", "YOUR_ADJUST_EVENT_TOKEN"}};
        KongregateAPI.Settings.AdjustEventTokenMap = map;
        KongregateAPI.Settings.AdXEnabledAndroid = false;
        KongregateAPI.Settings.SwrveAppId = GetSwrveAppId();
        KongregateAPI.Settings.SwrveApiKey = GetSwrveApiKey();
        // Every Settings value above is assigned before Initialize. If KongregateConstants is
        // missing, the game id is 0 and the key is empty.
        KongregateAPI kongregateAPI = KongregateAPI.Initialize(GetGameId(), GetAPIKey());

        // Events arrive as strings on HandleKongregateEvent, so renaming that method silently
        // stops event delivery.
        kongregateAPI.SetEventListener("Kongregate", "HandleKongregateEvent");

        kongregateAPI.Mobile.ButtonSetNativeRendering(false);
        // The native button is given software rendering, parked at (-100, -100) and hidden;
        // OpenKongregateWindow is the way into the window.
        kongregateAPI.Mobile.ButtonSetX(-100);
        kongregateAPI.Mobile.ButtonSetY(-100);
        kongregateAPI.Mobile.ButtonSetSize(48);
        kongregateAPI.Mobile.ButtonHide();
    }

    /// <summary>
    /// Gaining focus calls OnResume and losing it calls OnPause. The API must already be
    /// initialized by OnEnable.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        KongregateAPI kongregateAPI = KongregateAPI.GetAPI();
        if (focus) {
            kongregateAPI.OnResume();
        } else {
            kongregateAPI.OnPause();
        }
    }

    /// <summary>
    /// Handles the known event names and always forwards the name to MessageReceived afterwards.
    /// Unknown names only reach that forwarding call.
    /// </summary>
    void HandleKongregateEvent(string eventName)
    {
        KongregateAPI kongregateAPI = KongregateAPI.GetAPI();

        switch(eventName)
        {
        case "KONG_API_EVENT_READY":
            Debug.Log("Kongregate API is ready");
            // The item list is requested on ready and on user change, so a
            // KONG_API_EVENT_USER_INVENTORY event later refreshes mHasGun for the current user.
            kongregateAPI.Mtx.RequestUserItemList();
            if (KongregateAPI.Settings.DeferAnalytics) {
                Debug.Log("Starting deferred analytic tracking");
                kongregateAPI.Analytics.Start();
            }

            break;
        case "KONG_API_EVENT_USER_CHANGED":
            mUserId = kongregateAPI.Services.GetUserId();
            mGuest = kongregateAPI.Services.IsGuest();
            Debug.Log("user " + mUserId + " " + (mGuest ? "is" : "is not") + " a guest");
            kongregateAPI.Mtx.RequestUserItemList();
            break;
        case "KONG_API_EVENT_GAME_AUTH_TOKEN_CHANGED":
            mUserId = kongregateAPI.Services.GetUserId();
            mAuthToken = kongregateAPI.Services.GetGameAuthToken();
            mGuest = kongregateAPI.Services.IsGuest();
            Debug.Log("user " + mUserId + " " + (mGuest ? "is" : "is not") + " a guest");
            Debug.Log("game auth has changed");
            break;
        case "KONG_API_EVENT_OPENING_KONGREGATE":
            Debug.Log("Kongregate Window is opening");
            break;
        case "KONG_API_EVENT_CLOSED_KONGREGATE":
            Debug.Log("Kongregate Window is closed");
            break;
        case "KONG_API_EVENT_USER_INVENTORY":
            mInventory = true;
            mHasGun = kongregateAPI.Mtx.HasItem("promo-gun");
            Debug.Log("Kongregate inventory received, has gun: " + mHasGun);
            break;
        case "KONG_API_EVENT_SERVICE_UNAVAILABLE":
            Debug.Log("Kongregate Service Unavailable");
            break;
        case "KONG_API_EVENT_RECEIPT_VERIFICATION_COMPLETED":
            Debug.Log("Kongregate RV complete");
            // Receipt verification results are handed to the purchase manager obtained through the
            // framework.
            Framework.Instance.InstanceComponent<InAppPurchasesUnibillManager>().onGoogleReceiptVerificatinComplete();
            break;
        case "KONG_API_EVENT_NOTIFICATION_COUNT_UPDATED":
            handleNotifyCountUpdated();
            break;
        }

        // Runs for every event, including names the switch does not match.
        kongregateAPI.MessageReceived(eventName);
    }

    /// <summary>
    /// Needs an object named "MainCamera" that carries MainMenu. If either is missing, the count is
    /// dropped without an error.
    /// </summary>
    void handleNotifyCountUpdated()
    {
        Debug.Log("Handle notifications updated");
        GameObject cameraGo = GameObject.Find ("MainCamera");
        if (cameraGo == null) {
            return;
        }
        MainMenu mm = cameraGo.GetComponent<MainMenu>();
        if (mm == null) {
            return;
        }
        mm.UpdateNotificationCount(KongregateAPI.GetAPI().Services.GetNotificationCount());
    }

    /// <summary>
    /// Each getter looks the type up by its simple name. A missing type gives a fallback. If the
    /// type exists but the field does not, GetField returns null and GetValue throws.
    /// </summary>
    private long GetGameId()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return 0;
        }
        // This is an unboxing cast, so the field must be declared as long; an int field throws
        // InvalidCastException.
        return (long)gameIdCS.GetField("KONGREGATE_GAME_ID").GetValue(null);
    }

    private string GetAPIKey()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return string.Empty;
        }
        return (string)gameIdCS.GetField("KONGREGATE_API_KEY").GetValue(null);
    }

    private string GetAPIDomain()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return "m.kongregate.com";
        }
        return (string)gameIdCS.GetField("KONGREGATE_API_DOMAIN").GetValue(null);
    }

    private string GetGooglePublicKey()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return "your-public-key";
        }
        return (string)gameIdCS.GetField("KONGREGATE_GOOGLE_PUBLIC_KEY").GetValue(null);
    }
    private string GetKeenProjectId()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return string.Empty;
        }
        return (string)gameIdCS.GetField("KONGREGATE_KEEN_PROJECT_ID").GetValue(null);
    }
    private string GetKeenWriteKey()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return string.Empty;
        }
        return (string)gameIdCS.GetField("KONGREGATE_KEEN_WRITE_KEY").GetValue(null);
    }
    private string GetAppleId()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return string .Empty;
        }
        return (string)gameIdCS.GetField("KONGREGATE_APPLE_ID").GetValue(null);
    }
    private string GetAdxId()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return string.Empty;
        }

        return (string)gameIdCS.GetField("KONGREGATE_ADX_ID").GetValue(null);
    }

    private int GetSwrveAppId()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return 0;
        }

        // Unboxes to int, so KONGREGATE_SWRVE_APP_ID must be an int field.
        return (int)gameIdCS.GetField("KONGREGATE_SWRVE_APP_ID").GetValue(null);
    }

    private string GetSwrveApiKey()
    {
        Type gameIdCS = Type.GetType("KongregateConstants");
        if(gameIdCS == null)
        {
            return string.Empty;
        }

        return (string)gameIdCS.GetField("KONGREGATE_SWRVE_API_KEY").GetValue(null);
    }

	/// <summary>
	/// Does nothing until the API reports IsReady, so calls made before the ready event are
	/// ignored.
	/// </summary>
	public void OpenKongregateWindow()
	{		
		KongregateAPI kongregateAPI = KongregateAPI.GetAPI();
		if (kongregateAPI.IsReady()){
			KongregateAPI.GetAPI().Mobile.OpenKongregateWindow();
		}
	}
}
