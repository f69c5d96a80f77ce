// Stand-ins for the mobile services the game calls (no store, ad network or device): Prime31's
// IAP (billing: a purchase answers unpaid unless a test's own call says otherwise), AdMob (keeps
// and prints whether a banner shows), Prime31.Utils.logObject, the Diffusion component,
// PlayHaven (a request prints its placement, then the content is dismissed), MobileMovieTexture
// and ScreenshotManager (saves into a Gallery folder under persistentDataPath).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class IAPProduct
{
	public string productId;
	public override string ToString() { return "IAPProduct " + productId; }
}

public static class IAP
{
	/// <summary>Billing answers unpaid; only a test's own call sets this.</summary>
	public static bool testPurchaseSucceeds;

	public static void init(string androidPublicKey) { Console.WriteLine("IAP: init"); }

	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		List<IAPProduct> products = new List<IAPProduct>();
		foreach (string sku in androidSkus)
			products.Add(new IAPProduct { productId = sku });
		completionHandler(products);
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool> completionHandler)
	{
		Console.WriteLine("IAP: purchase " + productId + (testPurchaseSucceeds ? " paid" : " not paid"));
		completionHandler(testPurchaseSucceeds);
	}
}

public enum AdMobBanner { Phone_320x50, SmartBanner }

public enum AdMobLocation { TopCenter, BottomCenter }

public static class AdMob
{
	public static bool bannerShown { get; private set; }

	internal static void Reset() { bannerShown = false; }

	public static void createBanner(string iosAdUnitId, string androidAdUnitId, AdMobBanner type, AdMobLocation placement)
	{
		bannerShown = true;
		Console.WriteLine("AdMob: banner shown");
	}

	public static void destroyBanner()
	{
		if (bannerShown)
			Console.WriteLine("AdMob: banner removed");
		bannerShown = false;
	}
}

namespace Prime31
{
	public static class Utils
	{
		/// <summary>Prints a list or dictionary one entry a line, anything else as it is.</summary>
		public static void logObject(object obj)
		{
			IDictionary dictionary = obj as IDictionary;
			IEnumerable list = obj as IEnumerable;
			if (dictionary != null)
				foreach (DictionaryEntry entry in dictionary)
					Console.WriteLine("  " + entry.Key + ": " + entry.Value);
			else if (list != null && !(obj is string))
				foreach (object item in list)
					Console.WriteLine("  " + item);
			else
				Console.WriteLine(obj);
		}
	}
}

public class Diffusion : MonoBehaviour { }

public class PlayHavenManager : MonoBehaviour
{
	public delegate void DismissHandler(int requestId, PlayHaven.DismissType dismissType);
	public delegate void ErrorHandler(int requestId, PlayHaven.Error error);

	public static PlayHavenManager Instance { get; private set; }

	public event DismissHandler OnDismissContent;
	public event ErrorHandler OnErrorContentRequest;
	public event ErrorHandler OnErrorOpenRequest;
	public event ErrorHandler OnErrorMetadataRequest;

	int lastRequest;

	void Awake() { Instance = this; }

	public void CancelAllPendingRequests() { Console.WriteLine("PlayHaven: pending requests cancelled"); }

	internal void Show(string placement)
	{
		int id = ++lastRequest;
		Console.WriteLine("PlayHaven: content '" + placement + "' requested");
		if (OnDismissContent != null)
			OnDismissContent(id, PlayHaven.DismissType.Closed);
	}
}

namespace PlayHaven
{
	public enum DismissType { Closed }

	public class Error
	{
		public string message;
		public override string ToString() { return message; }
	}

	public class PlayHavenContentRequester : MonoBehaviour
	{
		public string placement;

		public void Request()
		{
			if (PlayHavenManager.Instance)
				PlayHavenManager.Instance.Show(placement);
		}
	}
}

/// <summary>A video player with no frames: a play ends at once.</summary>
public class MobileMovieTexture : MonoBehaviour
{
	public delegate void OnFinished(MobileMovieTexture sender);
	public OnFinished onFinished;

	public void Play()
	{
		if (onFinished != null)
			onFinished(this);
	}
}

public static class ScreenshotManager
{
	public static event Action ScreenshotFinishedSaving;
	public static event Action ImageFinishedSaving;

	/// <summary>Copies the bytes into the Gallery folder under persistentDataPath.</summary>
	public static IEnumerator SaveExisting(byte[] bytes, string fileName, bool callback)
	{
		string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
		Directory.CreateDirectory(gallery);
		File.WriteAllBytes(Path.Combine(gallery, fileName.TrimStart('/')), bytes);
		Console.WriteLine("ScreenshotManager: saved " + fileName.TrimStart('/') + " to the gallery");
		if (ImageFinishedSaving != null)
			ImageFinishedSaving();
		yield break;
	}
}
