/*
 * Draws a debug panel of IMGUI buttons that directly edit saved progress, purchase flags and
 * Status settings. OnGUI handles every button, while Update only counts down the timer that gates
 * the payment button. The unlock and medal buttons write PlayerPrefs keys such as City_3_unlock,
 * City_3_1_unlock and City_3_1_medal. Every billing call picks its item ID by
 * Property.DX_IOS_FREE.
 */
using System;
using UnityEngine;


public class DebugFunctions : MonoBehaviour {
	/// <summary>
	/// Local copy of the super-turbo purchase state; the toggle button writes it to billing and the
	/// query button reads it back.
	/// </summary>
	private bool marketBillingPurchased_;
	/// <summary>
	/// Seconds before the payment button reacts again: set to 3 after a payment and counted down to
	/// 0 in Update.
	/// </summary>
	private float marketBillingButtonTimer_;
	/// <summary>
	/// Next city for the StageUnlock button; it starts at 1 and stops at the city count.
	/// </summary>
	private int unlock = 1;
	
	// Update is called once per frame
	void Update () {
		// Clamps at zero: with 0.01 s left and a 0.016 s frame, the timer becomes 0, not -0.006.
		if( marketBillingButtonTimer_ > Time.deltaTime )
			marketBillingButtonTimer_ -= Time.deltaTime;
		else
			marketBillingButtonTimer_ = 0.0f;
	}

	void OnGUI()
	{
		if( GUI.Button( new Rect( 20, 20, 200, 50 ), "Clear Save Data" ) )
		{
			Debug.Log( "Clear Save Data" );
			Record.DeleteAll();
			Application.Quit();
		}
		if( GUI.Button( new Rect( 20, 90, 200, 50 ), "Stage All Unlock" ) )
		{
			Debug.Log( "Stage All Unlock" );
			// Unlocks 16 cities, each with its own flag and five stage flags, e.g. City_3_unlock
			// and City_3_1_unlock to City_3_5_unlock.
			for( int i=1; i<=16; i++ )
			{
				PlayerPrefs.SetInt( "City_"+i+"_unlock", 1 );
				for( int k=1; k<=5; k++ )
				{
					PlayerPrefs.SetInt( "City_"+i+"_"+k+"_unlock", 1 );
				}
			}
			for( int i=1; i<=8; i++ )
			{
				PlayerPrefs.SetInt( "Extra_"+i+"_unlock", 1 );
				for( int k=1; k<=5; k++ )
				{
					PlayerPrefs.SetInt( "Extra_"+i+"_"+k+"_unlock", 1 );
				}
				// Extra world 4 also gets stages 6 to 10, giving it 10 unlocked stages against 5
				// for the other extras.
				if( i == 4 )
				{
					for( int k=6; k<=10; k++ )
					{
						PlayerPrefs.SetInt( "Extra_"+i+"_"+k+"_unlock", 1 );
					}
				}
			}
			
			PlayerPrefs.SetInt( "Special_1_1_unlock", 1 );
			PlayerPrefs.SetInt( "Special_1_2_unlock", 1 );
			PlayerPrefs.SetInt( "Special_1_3_unlock", 1 );
			PlayerPrefs.SetInt( "Special_1_4_unlock", 1 );
			PlayerPrefs.SetInt( "Special_1_5_unlock", 1 );
			PlayerPrefs.SetInt( "Special_1_6_unlock", 1 );
			PlayerPrefs.SetInt( "Special_1_7_unlock", 1 );
			PlayerPrefs.SetInt( "Special_1_8_unlock", 1 );
			PlayerPrefs.SetInt( "Special_1_9_unlock", 1 );
			PlayerPrefs.SetInt( "Special_1_10_unlock", 1 );
		}
		if( GUI.Button( new Rect( 20, 160, 200, 50 ), "open web view" ) )
		{
			WebView.open( "http://app.game-dev.example/dx/tweet/?id=20120301150038000000&lang=Japanese&type=3&name=2012 NEWYORK GP&length=167&bestscore=0", null, 10000 );
		}
		
		// The button is still drawn while the timer runs, but clicks within 3 seconds of a payment
		// do nothing.
		if( GUI.Button( new Rect( 240, 20, 200, 50 ), "payment test" ) && marketBillingButtonTimer_ <= 0.0f )
		{
			if( Property.DX_IOS_FREE ) MarketBilling.Payment( "com.solrefen.charisodxfree.item.superturbo" );
			else MarketBilling.Payment( "com.solrefen.charisodx.item.superturbo" );
			marketBillingButtonTimer_ = 3.0f;
		}
		if( GUI.Button( new Rect( 240, 90, 200, 50 ), "switch purchased" ) )
		{
			marketBillingPurchased_ = !marketBillingPurchased_;
			if( Property.DX_IOS_FREE ) MarketBilling.SetPurchased( "com.solrefen.charisodxfree.item.superturbo", marketBillingPurchased_ );
			else MarketBilling.SetPurchased( "com.solrefen.charisodx.item.superturbo", marketBillingPurchased_ );
		}
		if( GUI.Button( new Rect( 240, 160, 200, 50 ), "purchased ? " + marketBillingPurchased_ ) )
		{
			// Replaces the cached flag with the billing query result; the label shows it from the
			// next OnGUI pass.
			if( Property.DX_IOS_FREE ) marketBillingPurchased_ = MarketBilling.IsPurchased( "com.solrefen.charisodxfree.item.superturbo" );
			else marketBillingPurchased_ = MarketBilling.IsPurchased( "com.solrefen.charisodx.item.superturbo" );
			Debug.Log( "market billing is purchased ? " + marketBillingPurchased_ );
		}

		if( GUI.Button( new Rect( 240, 230, 200, 50 ), "superturbo flag:" + Status.isSuperTurbo ) )
		{
			// The game flag and the billing purchased state are set to the same value; the capsule
			// stage button below does the same for its item.
			Status.isSuperTurbo = !Status.isSuperTurbo;
			if( Property.DX_IOS_FREE )
				MarketBilling.SetPurchased( "com.solrefen.charisodxfree.item.superturbo", Status.isSuperTurbo );
			else MarketBilling.SetPurchased( "com.solrefen.charisodx.item.superturbo", Status.isSuperTurbo );
		}

		if( GUI.Button( new Rect( 240, 300, 200, 50 ), "capsulestage flag:" + Status.isSpecialStage ) )
		{
			Status.isSpecialStage = !Status.isSpecialStage;
			if( Property.DX_IOS_FREE )
				MarketBilling.SetPurchased( "com.solrefen.charisodxfree.stage.capsule", Status.isSpecialStage );
			else MarketBilling.SetPurchased( "com.solrefen.charisodx.stage.capsule", Status.isSpecialStage );
		}
		
		if( GUI.Button( new Rect( 240, 370, 500, 50 ), "ID : [ " + Record.GetUserID () + " ] (click to clear)" ) )
		{
			Record.SetUserID( String.Empty );
			PlayerPrefs.DeleteKey( "UserID" );
		}
		
		if( GUI.Button( new Rect( 460, 160, 200, 50 ), "get trial:" + Status.GetSpecialTicketCount() ) )
		{
			Status.GainSpecialTicket();
		}

		if( GUI.Button( new Rect( 460, 230, 200, 50 ), "bgm mute:" + Status.bgmMute ) )
		{
			Status.bgmMute = !Status.bgmMute;
			if( Status.bgmMute )
				GameObject.Find( "BGM" ).GetComponent< BGMPlayer >().StopBGM();
			else GameObject.Find( "BGM" ).GetComponent< BGMPlayer >().PlayBGM();
		}

		if( GUI.Button( new Rect( 460, 300, 100, 50 ), "StageUnlock:" + unlock ) )
		{
			Debug.Log( "Stage " + unlock + " Unlock" );
			// Unlocks the current city and its five stages, then advances; at the last city the
			// counter stays, so later clicks repeat that city.
			PlayerPrefs.SetInt( "City_"+unlock+"_unlock", 1 );
			PlayerPrefs.SetInt( "City_"+unlock+"_1_unlock", 1 );
			PlayerPrefs.SetInt( "City_"+unlock+"_2_unlock", 1 );
			PlayerPrefs.SetInt( "City_"+unlock+"_3_unlock", 1 );
			PlayerPrefs.SetInt( "City_"+unlock+"_4_unlock", 1 );
			PlayerPrefs.SetInt( "City_"+unlock+"_5_unlock", 1 );
			
			if( unlock < Status.GetWorldNum("City") ) unlock++;
		}

		if( GUI.Button( new Rect( 560, 300, 100, 50 ), "getMedal") )
		{
			foreach( string worldKey in new string[]{"City"} )
			{
				for( int worldIndex=1; worldIndex<=Status.GetWorldNum(worldKey); worldIndex++ )
				{
					WorldTourData worldData = Status.GetWorldTourData( worldKey, worldIndex );
					
					for( int stageNum=1; stageNum<=worldData.stageNum; stageNum++ )
					{
						// Only stages whose unlock flag is exactly 1 get medal value 3; a missing
						// key reads as 0 and is skipped.
						if( PlayerPrefs.GetInt( worldKey+"_"+worldIndex+"_"+stageNum+"_unlock" ) == 1 )
						{
							PlayerPrefs.SetInt( worldKey+"_"+worldIndex+"_"+stageNum+"_medal", 3 );
						}
					}
				}
			}
		}
	}
}
