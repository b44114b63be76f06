/*
 * Gives each MonoBehaviour subclass one shared instance, found in the scene on first use.
 * Subclasses call CheckInstance to keep the first copy and destroy later duplicates.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>{

	protected static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof(T));
				if (instance == null) {
					Debug.LogWarning (typeof(T) + " is nothing");
					return null;
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Returns true when this object is, or becomes, the kept instance; otherwise destroys its
	/// whole GameObject.
	/// </summary>
	protected bool CheckInstance() {
		if (instance == null) {
			instance = (T)this;
			return true;
		} else if (Instance == this) {
			return true;
		}
		Destroy(this.gameObject);
		return false;
	}
}
