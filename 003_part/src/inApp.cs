/*
 * Wraps an Android Java plugin for in-app purchases behind static methods and shared static state.
 * initInApp loads the plugin with the public key and sets both flags. initInAppWithoutInApp only
 * loads the plugin's stored data. purchased runs the data-only setup on first use before asking
 * the plugin. purchase does nothing until initInApp has returned true.
 */
using System;
using UnityEngine;

public class inApp : MonoBehaviour 
{
	/// <summary>
	/// True only after the plugin's init call returned true, and it gates purchase.
	/// </summary>
	private static bool goodInit;
	
	private static AndroidJavaObject androidInApp; 
	private static AndroidJavaObject currentActivity;	
	
	private static bool dataInit;

	private static string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
	

	public static bool purchased(String idProduct)
	{
		if(!dataInit)
			initInAppWithoutInApp();
		
		return androidInApp.Call<bool>("purchased", idProduct);		
	}


	// dispara la compra del producto
	public static void purchase(String idProduct)
	{
		if(goodInit)
		{
			androidInApp.Call<bool>("buy",idProduct,"developerPayload");						
		}
	}

	public static void initInAppWithoutInApp()
	{
		if(dataInit)
		{
			return;
		}


		// This is set before the Java calls, so later calls return early even if those calls
		// throw.
		dataInit = true;
		AndroidJNI.AttachCurrentThread();
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		androidInApp = new AndroidJavaObject ("com.melrotia.AndroidPluginInApp.AndroidPluginInApp");
	    androidInApp.Call("initData",currentActivity,"StrikerSoccerOlympicPrefs");
	}
	



	public static bool initInApp()
	{
		if(goodInit)
		{
			return goodInit;
		}
				
		AndroidJNI.AttachCurrentThread();
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		androidInApp = new AndroidJavaObject ("com.melrotia.AndroidPluginInApp.AndroidPluginInApp");		
		goodInit = androidInApp.Call<bool>("init",base64EncodedPublicKey,currentActivity,currentActivity,"StrikerSoccerOlympicPrefs");
		// Marks the data as loaded so that purchased skips the data-only setup.
		dataInit= true;
		return goodInit;
	}



}
