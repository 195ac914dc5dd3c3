/*
 * On Android only, looks up Unity's current activity and calls a static Java plugin method with
 * it, posted onto that activity's UI thread.
 */
using UnityEngine;

public class TCPlugin 
{
	public const string Version = "8-1.22";
	
	private const string pluginClassName = "com.velvavel.thecatapultarchery.Runable";
	private const string methodName = "run";
	
	public static void Init()
	{
		
		// On any other platform Init returns without doing anything.
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass(pluginClassName);
		
		AndroidJavaRunnable action = () =>
		{
		     pluginClass.CallStatic(methodName, new object[] { curActivity });
		};
		
		// The plugin call runs later on the UI thread, not on the calling thread.
		curActivity.Call("runOnUiThread", action);
	}
}
