using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

public enum KeenIOEventType { player_level_up, game_plays }

/// <summary>
/// Builds each event from the keys added to it and posts it to Keen IO.
/// </summary>
public class Analitycs : MonoBehaviour {

	private Dictionary<KeenIOEventType, Dictionary<string, object>> events_ = new Dictionary<KeenIOEventType, Dictionary<string, object>>();

	public void AddEvent(KeenIOEventType type){
		events_[type] = new Dictionary<string, object>();
	}

	public void AddNewKey(KeenIOEventType type, string key, object value){
		events_[type][key] = value;
	}

	public void SendEvent(KeenIOEventType type){
		KeenClient.AddEvent(type.ToString(), JsonSerializer.Serialize(events_[type]));
		events_.Remove(type);
	}

	public void SendGamePlaysEvent(){
		AddEvent(KeenIOEventType.game_plays);
		SendEvent(KeenIOEventType.game_plays);
	}
}
