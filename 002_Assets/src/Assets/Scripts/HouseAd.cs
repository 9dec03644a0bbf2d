/*
 * Shows a banner on this object's GUI texture and destroys the object after viewForSeconds_
 * seconds. The texture is the one last given to SetData, or the default when none has been given.
 * SetData stores into static fields shared by every instance, so only banners started afterwards
 * pick up the new texture.
 */
using UnityEngine;

public class HouseAd: MonoBehaviour
{
	public static int BANNER_WIDTH					= 450;
	public static int BANNER_HEIGHT					= 70;

	// Set by HouseAd.SetData().
	public static string jumpURL					= "http://promo.example";
	
	// Image.
	public Texture defaultBanner;
	public static Texture adBanner;
	
	// Time.
	public float viewForSeconds_					= 15.0f;
	public float waitForSeconds_					= 1.0f;
	private float viewTimer_;
	
	public static void Initialize()
	{
		GameObject.Find("Connection").GetComponent<ConnectionManager>().ConnectionToGetHouseAd();
	}

	void Start()
	{
		viewTimer_ = 0.0f;
		
		if(adBanner != null)
		{
			guiTexture.texture = adBanner;
		}
		else
		{
			guiTexture.texture = defaultBanner;
		}
	}
	
	void Update()
	{
		// A zero or negative viewForSeconds_ keeps the banner up indefinitely.
		if (viewForSeconds_ > 0.0f && viewTimer_ < viewForSeconds_)
		{
			viewTimer_ += Time.deltaTime;
			
			if(viewTimer_ >= viewForSeconds_)
			{
				Close();
			}
		}
	}
	
	private void Close()
	{
		Destroy(this.gameObject);
	}
	
	public static void SetData(string url, Texture banner)
	{
		jumpURL = url;
		adBanner = banner;
	}
}
