// Stand-in for the Kongregate SDK: its sign-in, analytics and store services are not rebuilt. The
// SDK's events reach the listener object as a native plug-in's messages do, on the next frame; the
// user, the notification count and the remote resources are what a host set.
using System.Collections.Generic;
using UnityEngine;

public class KongregateAPI
{
    public class KongregateSettings
    {
        public bool DeferAnalytics, WebEnabled, Debug, ButtonCalcScreenCoordinates, AdXEnabledAndroid;
        public string ApiDomain, KeenProjectId, KeenWriteKey, AdjustAppToken, AdjustEnvironment, SwrveApiKey;
        public int SwrveAppId;
        public Dictionary<string, object> AdjustEventTokenMap;
    }

    public class KongregateMobile
    {
        private readonly KongregateAPI api_;
        public bool native_rendering_ = true, button_visible_ = true;
        public int button_x_, button_y_, button_size_;

        internal KongregateMobile(KongregateAPI api) { api_ = api; }

        public void ButtonSetNativeRendering(bool native_rendering) { native_rendering_ = native_rendering; }
        public void ButtonSetX(int x) { button_x_ = x; }
        public void ButtonSetY(int y) { button_y_ = y; }
        public void ButtonSetSize(int size) { button_size_ = size; }
        public void ButtonHide() { button_visible_ = false; }

        /// <summary>
        /// Sends the opening and the closing events at once and shows nothing, whereas the
        /// Kongregate SDK opens its panel and sends the closing event only when the user shuts it.
        /// </summary>
        public void OpenKongregateWindow()
        {
            api_.Send("KONG_API_EVENT_OPENING_KONGREGATE");
            api_.Send("KONG_API_EVENT_CLOSED_KONGREGATE");
        }
    }

    public class KongregateServices
    {
        public long user_id_;
        public bool guest_ = true;
        public string game_auth_token_ = "";
        public int notification_count_;

        public long GetUserId() { return user_id_; }
        public bool IsGuest() { return guest_; }
        public string GetGameAuthToken() { return game_auth_token_; }
        public int GetNotificationCount() { return notification_count_; }
    }

    public class KongregateMtx
    {
        private readonly KongregateAPI api_;

        internal KongregateMtx(KongregateAPI api) { api_ = api; }

        public void RequestUserItemList() { api_.Send("KONG_API_EVENT_USER_INVENTORY"); }

        // The store answers unpaid: the user owns nothing.
        public bool HasItem(string item) { return false; }
    }

    public class KongregateAnalytics
    {
        public bool started_;
        public readonly Dictionary<string, bool> remote_resources_ = new Dictionary<string, bool>(); // by "name/key"

        public void Start() { started_ = true; }

        public bool GetResourceAsBool(string name, string key, bool default_value)
        {
            bool value;
            return remote_resources_.TryGetValue(name + "/" + key, out value) ? value : default_value;
        }
    }

    public static KongregateSettings Settings = new KongregateSettings();
    private static KongregateAPI api_;

    private string listener_object_, listener_method_;
    private bool ready_;
    public bool paused_;
    public readonly List<string> received_ = new List<string>(); // events passed back by the game

    public readonly KongregateMobile Mobile;
    public readonly KongregateServices Services = new KongregateServices();
    public readonly KongregateMtx Mtx;
    public readonly KongregateAnalytics Analytics = new KongregateAnalytics();

    private KongregateAPI()
    {
        Mobile = new KongregateMobile(this);
        Mtx = new KongregateMtx(this);
    }

    public static KongregateAPI Initialize(long game_id, string api_key)
    {
        Debug.Log("Kongregate SDK initialised for game " + game_id);
        api_ = new KongregateAPI();
        return api_;
    }

    public static KongregateAPI GetAPI() { return api_; }

    public void SetEventListener(string object_name, string method)
    {
        listener_object_ = object_name;
        listener_method_ = method;
        Send("KONG_API_EVENT_READY");
    }

    public void Send(string event_name)
    {
        Host.UnitySendMessage(listener_object_, listener_method_, event_name);
    }

    public void MessageReceived(string event_name)
    {
        received_.Add(event_name);
        if (event_name == "KONG_API_EVENT_READY") ready_ = true;
    }

    public bool IsReady() { return ready_; }
    public void OnPause() { paused_ = true; }
    public void OnResume() { paused_ = false; }
}
