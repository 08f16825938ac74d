using UnityEngine;
using System.Collections.Generic;
using System;
using fastJSON;

public class mobileIntegration : MonoBehaviour {
	
	public const string PREFS_NAME = "StrikerSoccerOlympicPrefs";
	public const string ANALYTICS_KEY = "YOUR_ANALYTICS_KEY";
	public const string BANNERS_KEY = "YOUR_BANNERS_KEY";
	
	public static string MARKET_URL = "market://details?id=com.melrotia.strikersoccerolympic";
	public static string PRODUCT_ID = "21";
	
	public static AndroidJavaObject androidTracker;
	public static AndroidJavaObject currentActivity;
	public static bool initialized = false;
	public static bool banners_initialized = false;
	public static float ad_time = 0;
	public static bool bannerHidden = false;
	public static bool isLite = false;

	// CROSS PROMOTION VARS
	public static string id_banner = String.Empty;
	public static string titulo = String.Empty;
	public static string descripcion = String.Empty;

	// Use this for initialization
	void Start() {


	}

	public static void inicializar(string url, bool lite)
	{
		if(!initialized)
		{
			MARKET_URL = url;
			isLite = lite; 

			// SET ACTIVITY //////////////////////////////
			AndroidJNI.AttachCurrentThread();
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			androidTracker = new AndroidJavaObject("com.melrotia.androidtracker.Alerts",currentActivity,PREFS_NAME,ANALYTICS_KEY);

			// [comprobando licencia lite]
			if(isLite)
			{
				currentActivity.Call("setupAds", BANNERS_KEY, "BR");		
			}
			// [comprobando licencia lite]

			initGame();
			initialized = true;
		}
	}

	public static void initGame()
	{
		// INICIALIZAR ////////////////////////
		androidTracker.Call("initialize","Do you like this game?","If you like this game, please help to support it by rating it." ,"Rate it now","Maybe later",MARKET_URL,"Changelog v.",string.Empty);
	}
	
	public static void trackPageView(string page)
	{
		if(androidTracker != null) 
		{ 
			androidTracker.Call("trackPageView", page); 
		}
	}

	public static void trackStop()
	{
		if(androidTracker != null) 
		{ 
			androidTracker.Call("trackStop"); 
		}
	}


	public static void showAd()
	{		
		if(currentActivity != null && isLite)
		{
			if(!banners_initialized)
			{
				banners_initialized = true;
			}			
			ad_time = Time.realtimeSinceStartup;
			bannerHidden = false;
			currentActivity.Call("showAd"); 			
		}
	}

	public static void autoHideAd(float time_hide)
	{
		if(currentActivity != null && isLite)
		{
			float time = Time.realtimeSinceStartup - ad_time;
			
			if(time > time_hide)
			{
				if(!bannerHidden)
				{
					bannerHidden = true;
					hideAd();							
				}
			}
		}
	}

	public static void hideAd()
	{
		if(currentActivity != null && isLite)
		{
			currentActivity.Call("hideAd");
		}
	}

	public static void disableAds()
	{
		if(currentActivity != null && isLite)
		{
			currentActivity.Call("disableAds");
		}
	}


	public static float Density { get; protected set; }
	public static int DensityDPI { get; protected set; }
	public static int HeightPixels { get; protected set; }
	public static int WidthPixels { get; protected set; }
	public static float ScaledDensity { get; protected set; }
	public static float XDPI { get; protected set; }
	public static float YDPI { get; protected set; }
	public static float RealSizeX
	{ 
		get
		{
			return WidthPixels/XDPI;
		}
		
		protected set 
		{
		}
	}
	public static float RealSizeY 
	{ 
		get
		{
			return HeightPixels/YDPI;
		}
		protected set 
		{
		}
	}

	
	
	/// <summary>
	/// Updates the display metrics.
	/// </summary>
	public static void DisplayMetricsAndroid()
	{	
		#if UNITY_ANDROID
		if(Application.platform != RuntimePlatform.Android) { return; }
		
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaClass cls_DisplayMetrics = new AndroidJavaClass("android.util.DisplayMetrics"))
			{
				using(AndroidJavaObject obj_DisplayMetrics = new AndroidJavaObject("android.util.DisplayMetrics"))
				{
					using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{				
						using(AndroidJavaObject obj_WindowManager = obj_Activity.Call<AndroidJavaObject>("getWindowManager"))
						{
							using(AndroidJavaObject obj_Display = obj_WindowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
							{
								// this call retrieves the metric data and sets them to your Android.util.DisplayMetrics class
								obj_Display.Call("getMetrics", obj_DisplayMetrics);
								
								// then the individual values can be pulled off the Android.util.DisplayMetrics
								Density = obj_DisplayMetrics.Get<float>("density");
								DensityDPI = obj_DisplayMetrics.Get<int>("densityDpi");
								HeightPixels = obj_DisplayMetrics.Get<int>("heightPixels");
								WidthPixels = obj_DisplayMetrics.Get<int>("widthPixels");
								ScaledDensity = obj_DisplayMetrics.Get<float>("scaledDensity");
								XDPI = obj_DisplayMetrics.Get<float>("xdpi");
								YDPI = obj_DisplayMetrics.Get<float>("ydpi");
							}
						}
					}
				}
			}
		}
		#endif
	}	

   	// [CROSS PROMOTION]
	public static void GetCrossPromotion()
	{
		try
		{
			// CROSS PROMOTION
			string response = HTTPRequest.getResponse("http://www.melrotia.com/banner_server.php?id_producto=" + PRODUCT_ID + "&accion=impresion&platform=" + Application.platform.ToString().ToLower());

			bool error = false;		
			Dictionary<string,object> dictCrossPromotion = (Dictionary<string,object>)JsonParser.JsonDecode(response, ref error );
			
			if(error && dictCrossPromotion["codigo"].ToString() == "1")
			{
				id_banner = dictCrossPromotion["id_banner"].ToString();
				titulo = dictCrossPromotion["titulo"].ToString();
				descripcion = dictCrossPromotion["descripcion"].ToString();

				// [comprobando si ya se mostro el crosspromo]
				int aux = PlayerPrefs.GetInt("CrossPromoShown" + id_banner, 0); 
				if(aux == 0)
				{
					PlayerPrefs.SetInt("CrossPromoShown" + id_banner, 1);
					PlayerPrefs.Save();
				}
				else
				{
					id_banner = String.Empty;
				}
			}
		}
		catch(Exception)
		{

			id_banner = String.Empty;

		}
	}	
}
