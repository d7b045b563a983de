// Stand-in for the game's server and its client API: a plain in-process server, no network. The
// accounts live here, where a host reads and sets them; offline, every call answers Disconnected.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace EbFightAPI
{
    public class Account
    {
        public Player player_;
        public string token_;
        public Boss boss_ = new Boss();
    }

    public class ServerAPI : MonoBehaviour
    {
        public static bool online_ = true;
        public static readonly Dictionary<string, Account> accounts_ = new Dictionary<string, Account>(); // by user id

        private string signed_in_;

        public bool IsConnected()
        {
            return online_;
        }

        public void RegisterPlayer(string name, string token, Action<ResponseStatus, JSONResult> callback)
        {
            if (Offline(callback)) return;
            foreach (Account taken in accounts_.Values)
                if (taken.player_.Username == name)
                {
                    callback(ResponseStatus.Error, new JSONResult(null, "Username is not available"));
                    return;
                }
            Account account = new Account { token_ = token, player_ = new Player { UserId = "mobile_" + (accounts_.Count + 1), Username = name } };
            accounts_[account.player_.UserId] = account;
            callback(ResponseStatus.Success, Json(account.player_));
        }

        public void AuthenticatePlayer(string user_id, string token, Action<ResponseStatus, JSONResult> callback)
        {
            Account account;
            if (Offline(callback)) return;
            if (!accounts_.TryGetValue(user_id, out account) || account.token_ != token)
            {
                callback(ResponseStatus.Error, new JSONResult(null, "Unknown player or wrong token"));
            }
            else
            {
                signed_in_ = user_id;
                callback(ResponseStatus.Success, Json(account.player_));
            }
        }

        public void SavePlayer(Player player)
        {
            signed_in_ = player.UserId;
        }

        public void SyncWhiteCoins(long white_coins, Action<ResponseStatus, JSONResult> callback)
        {
            if (Offline(callback)) return;
            accounts_[signed_in_].player_.WhiteCoins = white_coins;
            callback(ResponseStatus.Success, Json(white_coins));
        }

        public void GetBossConfiguration(Action<ResponseStatus, JSONResult> callback)
        {
            if (Offline(callback)) return;
            callback(ResponseStatus.Success, Json(accounts_[signed_in_].boss_));
        }

        public void ClosePopUpWindow()
        {
            Debug.Log("Server popup closed");
        }

        private static bool Offline(Action<ResponseStatus, JSONResult> callback)
        {
            if (!online_) callback(ResponseStatus.Disconnected, new JSONResult(null, "Disconnected"));
            return !online_;
        }

        private static JSONResult Json(object data)
        {
            return new JSONResult(JsonSerializer.Serialize(data), null);
        }
    }
}
