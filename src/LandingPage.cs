/*
 * Runs the startup flow. Start plays the logo animation and creates the server, purchase and
 * notification services. When the logo animation stops, Update makes one authentication decision.
 * A stored user id leads through AuthenticatePlayer, OnAuthenticate and OnSynchWhiteCoins to
 * MainMenu. A stored id of "false" leads to registering a generated name or to the InsertName
 * scene, and with no connection MainMenu loads directly. The id, token and retry counter are
 * fields that these callbacks share.
 */
using UnityEngine;
using System;

using System.Text;
using EbFightAPI;

public class LandingPage : MonoBehaviour {

	public GameObject logo_sprite_;
    /// <summary>
    /// Number of generated usernames still to try. It stays 0 unless the auto_register resource is
    /// true, in which case Update sets it to 5.
    /// </summary>
    private int autoRegisterAttemptsRemaining_;
    public Animation logo_animation_;

    /// <summary>
    /// Keeps the authentication in Update to a single run, even though Update is called every
    /// frame.
    /// </summary>
    private bool auth_fired_;

	private string user_id_ = "TestUser2";
	private string user_name_ = "TestUserTestUser2";
	private string token_ = "TestUser2";

    /// <summary>
    /// Seeded from the current tick count truncated to int. RegisterNewMobileUser draws username
    /// characters from it.
    /// </summary>
    public System.Random mRandom = new System.Random((int)DateTime.Now.Ticks);
	
	// Use this for initialization
	void Start () {
		logo_animation_.Play();
		
		Framework.Instance.InstanceComponent<ServerAPI>();
		Framework.Instance.InstanceComponent<wmf.StaticParams>().Add("unibill_has_initialized", false);
		
		Framework.Instance.InstanceComponent<InAppPurchasesUnibillManager>();
		Framework.Instance.InstanceComponent<LocalNotificationsManager>();
	}
	
	// Update is called once per frame
	void Update () {
		ServerAPI server_api = Framework.Instance.InstanceComponent<ServerAPI>();
        // Waits for the Animation on logo_sprite_ to stop before any network work begins.
        if(!logo_sprite_.GetComponent<Animation>().isPlaying && !auth_fired_)
        {
			auth_fired_ = true;
			user_id_ = Framework.Instance.InstanceComponent<PlayerData>().GetString("user_id");
			
			Analitycs analitycs = Framework.Instance.InstanceComponent<Analitycs>();
			
            bool is_connected = server_api.IsConnected();
			// A stored user_id of "false" is treated as having no account, and the flow goes to
			// registration.
			if(is_connected == true && user_id_ !="false")
			{
                Framework.Instance.InstanceComponent<ServerAPI>().AuthenticatePlayer(user_id_, token_, OnAuthenticate);
			}
            else if(user_id_ =="false")
            {
				bool auto_generate_user = KongregateAPI.GetAPI().Analytics.GetResourceAsBool("auto_register", "auto_register", false);            
                Debug.Log("Checking auto_register resource: " + auto_generate_user);
                if(auto_generate_user) {
                    autoRegisterAttemptsRemaining_ = 5;
                }
                RegisterNewMobileUser();
            }
			else{
				Framework.Instance.InstanceComponent<UpdateDataManager>();//accesed one time to create an initialice data
				Application.LoadLevel("MainMenu");
			}
        }
	}
	
    public void RegisterNewMobileUser()
    {
        // With no attempts left, which includes auto_register being off, the player chooses a name
        // in the InsertName scene instead.
        if(autoRegisterAttemptsRemaining_ <= 0) {
            Application.LoadLevel("InsertName");
            return;
        }
        char[] charArray = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();

        Debug.Log("auto register: attempts remaining: " + autoRegisterAttemptsRemaining_);

        StringBuilder stringBuilder = new StringBuilder("DD_");

        // The prefix "DD_" plus six characters drawn from the 62-character set gives a 9-character
        // name, such as DD_a7Kq2Z.
        while (stringBuilder.Length < 9)
        {
            stringBuilder.Append(charArray[mRandom.Next(charArray.Length)]);
        }
        string username = stringBuilder.ToString();
        Debug.Log("attempting generated username: " + username);
		System.Action<ResponseStatus, JSONResult> callback = OnRegisterMobilePlayer;
        Framework.Instance.InstanceComponent<ServerAPI>().RegisterPlayer(username, "mobile", callback);
    }
	
    /// <summary>
    /// Handles the register reply. On success the player is stored locally and through ServerAPI,
    /// then MainMenu loads. A taken name costs one attempt and retries with a new random name, so
    /// at most five names are tried before InsertName. Any other failure adds NeedConnectionScene.
    /// </summary>
    private void OnRegisterMobilePlayer(ResponseStatus status, JSONResult data)
    {
        if(status == ResponseStatus.Success) {
            Debug.Log("OnRegisterMobilePlayer: success");
            EbFightAPI.Player player = data.As<EbFightAPI.Player>();

            Framework.Instance.InstanceComponent<ServerAPI>().SavePlayer(player);

            long wkmcoins = player.WhiteCoins;
            Framework.Instance.InstanceComponent<PlayerData>().SetValue("white_coins", wkmcoins);              
            
			Framework.Instance.InstanceComponent<PlayerData>().SetValue("user_id", player.UserId);
			Framework.Instance.InstanceComponent<PlayerData>().SetValue("user_name", player.Username);

            Framework.Instance.InstanceComponent<Analitycs>().SendGamePlaysEvent();

            Application.LoadLevel("MainMenu");
        } else if (data.ErrorMessage == "Username is not available") {
            Debug.Log("OnRegisterMobilePlayer: Username not available");
            autoRegisterAttemptsRemaining_--;
            RegisterNewMobileUser();
        } else {
            Debug.Log("OnRegisterMobilePlayer: Connection error");
            Framework.Instance.scene_manager().LoadScene("NeedConnectionScene", TransitionType.add_scene);
        }
    }

	/// <summary>
	/// Replaces the id, name and token fields and authenticates immediately, without waiting for
	/// the logo check in Update.
	/// </summary>
	public void GetKongragateParams(string user_id, string user_name, string token)
	{
		user_id_ = user_id;
		user_name_ = user_name;
		token_ = token;
        Framework.Instance.InstanceComponent<ServerAPI>().AuthenticatePlayer(user_id, token, OnAuthenticate);
    }
    
	/// <summary>
	/// Error closes the server popup and Disconnected creates UpdateDataManager, and both then load
	/// MainMenu. Any other status is handled as success.
	/// </summary>
	private void OnAuthenticate(ResponseStatus status, JSONResult data)
	{
        ServerAPI server_api = Framework.Instance.InstanceComponent<ServerAPI>();
         if (status == ResponseStatus.Error)
            {
                server_api.ClosePopUpWindow();
				Application.LoadLevel("MainMenu");
            }
         else if (status == ResponseStatus.Disconnected)
         {
			Framework.Instance.InstanceComponent<UpdateDataManager>();			
            Application.LoadLevel("MainMenu");
         }
         else
        {
            EbFightAPI.Player player = data.As<EbFightAPI.Player>();
            // Keeps the larger of the local and server coin counts before syncing. For example,
            // local 120 and server 100 keeps 120, while local 80 and server 100 takes 100.
            long white_coins = Framework.Instance.InstanceComponent<PlayerData>().GetInt("white_coins");
            if(white_coins < player.WhiteCoins)
            {
                white_coins = player.WhiteCoins;
            }
            Framework.Instance.InstanceComponent<PlayerData>().SetValue("white_coins", white_coins);
            server_api.SavePlayer(player);
			Framework.Instance.InstanceComponent<ServerAPI>().SyncWhiteCoins(Framework.Instance.InstanceComponent<PlayerData>().GetInt("white_coins"), OnSynchWhiteCoins);			
        }
	}
	
	/// <summary>
	/// Loads MainMenu whether or not the sync succeeded. On failure the local coin value stays as
	/// OnAuthenticate set it.
	/// </summary>
	private void OnSynchWhiteCoins(ResponseStatus status, JSONResult data)
	{
        if (status == ResponseStatus.Success)
        {          
            long white_coins = data.As<long>();
            Framework.Instance.InstanceComponent<PlayerData>().SetValue("white_coins", white_coins);                        
        }
        else
        {
            Debug.Log("Error Synching WMC " + data.ErrorMessage);
        }	

        Framework.Instance.InstanceComponent<UpdateDataManager>();//accesed one time to create an initialice data
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// On success stores the registered player and its coins. Either way it creates
    /// UpdateDataManager and loads MainMenu.
    /// </summary>
    private void OnRegisterPlayer(ResponseStatus status, JSONResult data)
    {
        if (status == ResponseStatus.Success)
        {          
            EbFightAPI.Player player = data.As<EbFightAPI.Player>();
            Framework.Instance.InstanceComponent<ServerAPI>().SavePlayer(player);
            long wkmcoins = player.WhiteCoins;
            Framework.Instance.InstanceComponent<PlayerData>().SetValue("white_coins", wkmcoins);
			Framework.Instance.InstanceComponent<UpdateDataManager>();			
			Application.LoadLevel("MainMenu");
        }
        else 
        {
        	Framework.Instance.InstanceComponent<UpdateDataManager>();			
            Application.LoadLevel("MainMenu");
        }
    }
}
