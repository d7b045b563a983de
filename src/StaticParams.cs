using UnityEngine;
using System.Collections.Generic;

namespace wmf {

	/// <summary>
	/// Values handed from one scene to the next by key.
	/// </summary>
	public class StaticParams : MonoBehaviour {

		private Dictionary<string, object> params_ = new Dictionary<string, object>();

		public void Add(string key, object value){
			params_[key] = value;
		}

		public object Get(string key){
			object value;
			params_.TryGetValue(key, out value);
			return value;
		}

		public void Remove(string key){
			params_.Remove(key);
		}
	}
}
