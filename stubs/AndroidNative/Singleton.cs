// Stand-in for the Android Native plugin's SA.Common.Pattern.Singleton: Instance makes the one T on a new object at first use (and again if that object was destroyed).
using UnityEngine;

namespace SA.Common.Pattern {

	public static class Singleton<T> where T : MonoBehaviour, new() {

		static T instance;

		public static T Instance {
			get {
				if (instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}
}
