// Stand-in for the game server's client API types: answers and the data they carry, read with
// System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace EbFightAPI
{
    public enum ResponseStatus { Success, Disconnected, Error }

    public class JSONResult
    {
        private readonly string json_;

        public JSONResult(string json, string error_message)
        {
            json_ = json;
            ErrorMessage = error_message;
        }

        public string ErrorMessage { get; private set; }

        public T As<T>()
        {
            return json_ == null ? default(T) : JsonSerializer.Deserialize<T>(json_);
        }
    }

    public class Player
    {
        public string UserId { get; set; }
        public string Username { get; set; }
        public long WhiteCoins { get; set; }
    }

    public class Boss
    {
        public long Level { get; set; }
        public long Xp { get; set; }
        public Dictionary<string, int> Stats { get; set; } = new Dictionary<string, int>(); // by stat name
    }
}
