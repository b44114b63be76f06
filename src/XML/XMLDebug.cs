/*
 * Forwards XML-loading log and error messages to Unity's Debug log.
 */
using UnityEngine;

namespace XML {
	// XML読み込みのログ出力
	public static class XMLDebug {

		public static void Log(object message) {
			Debug.Log(message);
		}

		public static void LogError(object message) {
			Debug.LogError(message);
		}
	}
}
