// Stand-in for the analytics service: logs what the game asks of it and sends nothing.
using UnityEngine;

public static class AGameUtils {

	public static void initAnalytics() {
		Debug.Log("analytics: init");
	}

	public static void closeAnalytics() {
		Debug.Log("analytics: close");
	}
}
