/*
 * Runs a shop screen where each button action reaches ClickButton. It then starts a purchase,
 * restore or rewarded video, switches menus, or loads a scene. Purchase paths store the item in
 * _item and pick backMenu. BuyCallback then applies the result, and GoBack shows backMenu after
 * one second. Static flags choose the opening menu and the scene that Resume loads.
 */
using System.Collections;

using UnityEngine;


public class ShopMenuOld : AMInputManager 
{
	/// <summary>
	/// When true, Resume loads "02_game" instead of "01_main_env" and clears the flag.
	/// </summary>
	public static bool	returnToGame	= false;


	public AMFont[]		bombText;
	public AMFont[]		coinText;

	public AMInputElementGuiTexture3X1[]	tabBack;

	public ShopBigButton	videoButton;

	public AMMenu		loading;
	public AMFont		superBombCount;
	public AMFont		waitText;
	public GameObject	camomile;
	public AMMenu[]		backMenuList;
	/// <summary>
	/// Menu GoBack shows after a result; when null, GoBack runs the UPGRADE_NO path instead.
	/// </summary>
	public AMMenu		backMenu;

	public static bool	openLevels	= false;
	public static bool	openUpgrade	= false;
	public AMMenu	upgradeMenu;
	public AMMenu	backMenuUpgrade;


	/// <summary>
	/// Pending item read by BuyCallback, so it is set before any call that can invoke that
	/// callback.
	/// </summary>
	private DM3D_ITEM	_item;


	private void RemoveUpgrade()
	{
		foreach (AMInputElementGuiTexture3X1 current in tabBack)
		{
			current.SetSizeX( 512f );
		}
	}

	
	public override void Awake()
	{
		PlayerProgressDM3D.AddPlayerProgressDM3D();

		base.Awake();

		SetValues();

		foreach ( AMFont current in bombText )
		{
			current.SetText( Localization.GetText( TEXT_ID.PURCHASE_BOMB ) );
		}

		foreach ( AMFont current in coinText )
		{
			current.SetText( Localization.GetText( TEXT_ID.PURCHASE_FREE ) );
		}

		// The flag is consumed, so the next shop opening shows the default menu.
		if ( openUpgrade )
		{
			openUpgrade = false;
			ActivateMenu( upgradeMenu );
		}

		foreach ( AMInputElementGuiTexture3X1 current2 in tabBack )
		{
			current2.SetSizeX( 512f );
			// In the Validate version the tab backgrounds are removed entirely.
			if ( PlayerProgressDM3D.version == GAME_VERSION.Validate )
			{
				Destroy( current2.gameObject );
			}
		}

		// While no video can be shown, the button is disabled and drawn in its pressed color.
		videoButton.enabled = RewardedVideo.canShow;
		videoButton.SetColor( videoButton.enabled ? videoButton.baseColor : videoButton.pressedColor );
	}
	

	private void SetValues()
	{
		// Counts below 1000 are zero-padded to three digits, so 7 shows "007"; 1000 and above show
		// "1K+".
		superBombCount.SetText( DM3D_Purchase.superBombCount < 1000 ? DM3D_Purchase.superBombCount.ToString( "000" ) : "1K+" );
	}
	

	public bool ClickButton(SHOP_BUTTON_ACTION action)
	{
		Debug.Log( action );

		if ( SoundMusic.isOnSound )
		{
			audio.Play();
		}

		// UPGRADE returns false. UPGRADE_NO returns false when it switches to backMenuUpgrade.
		// Every other action returns true.
		bool result = true;
		switch (action)
		{
			case SHOP_BUTTON_ACTION.NONE:
				break;

			case SHOP_BUTTON_ACTION.BOMB_1:
				BuyItem( DM3D_ITEM.SUPERBOMB_1 );
				backMenu = backMenuList[0];
				break;

			case SHOP_BUTTON_ACTION.BOMB_2:
				BuyItem( DM3D_ITEM.SUPERBOMB_2 );
				backMenu = backMenuList[0];
				break;

			case SHOP_BUTTON_ACTION.BOMB_3:
				BuyItem( DM3D_ITEM.SUPERBOMB_3 );
				backMenu = backMenuList[0];
				break;

			case SHOP_BUTTON_ACTION.BOMB_4:
				BuyItem( DM3D_ITEM.SUPERBOMB_4 );
				backMenu = backMenuList[0];
				break;
			
			case SHOP_BUTTON_ACTION.CLOSE_NEED:
				break;

			case SHOP_BUTTON_ACTION.UPGRADE:
				ActivateMenu( upgradeMenu );
				return false;
			
			case SHOP_BUTTON_ACTION.UPGRADE_NO:
				// Unity object test: false when unassigned or destroyed, in which case the main
				// scene loads.
				if ( backMenuUpgrade )
				{
					ActivateMenu( backMenuUpgrade );
					return false;
				}
				ActivateMenu( loading );
				Application.LoadLevelAsync( "01_main_env" );
				break;

			case SHOP_BUTTON_ACTION.UPGRADE_YES:
				BuyItem( DM3D_ITEM.UPGRADE );
				backMenu = backMenuUpgrade;
				break;
			
			case SHOP_BUTTON_ACTION.RESUME:
				ActivateMenu( loading );
				if ( returnToGame )
				{
					returnToGame = false;
					Application.LoadLevelAsync( "02_game" );
				}
				else
				{
					Application.LoadLevelAsync( "01_main_env" );
				}
				break;

			case SHOP_BUTTON_ACTION.UPGRADE_RESTORE:
				backMenu = backMenuUpgrade;
				_item = DM3D_ITEM.UPGRADE;
				waitText.SetText( Localization.GetText( TEXT_ID.PURCHASE_PROCESSING ) );
				// A restore that fails to start reports failure at once, so the wait text and
				// GoBack still run.
				if ( DM3D_Purchase.Restore( BuyCallback ) != AM_BUY_ERROR.NOT_ERROR)
				{
					BuyCallback( false );
				}
				break;
			
			// backMenu is not set here, so GoBack uses whatever menu an earlier action left.
			case SHOP_BUTTON_ACTION.RESTORE:
				_item = DM3D_ITEM.UPGRADE;
				waitText.SetText( Localization.GetText( TEXT_ID.PURCHASE_PROCESSING ) );
				if ( DM3D_Purchase.Restore( BuyCallback ) != AM_BUY_ERROR.NOT_ERROR)
				{
					BuyCallback( false );
				}
				break;
			
			case SHOP_BUTTON_ACTION.VIDEO:
				_item = DM3D_ITEM.SUPERBOMB_1;
				waitText.SetText( Localization.GetText( TEXT_ID.PURCHASE_PROCESSING ) );
				camomile.SetActive( true );
				backMenu = backMenuList[1];
				// The video counts as buying SUPERBOMB_1 when the reward is above zero, and the
				// button state is re-checked afterwards.
				RewardedVideo.Show( delegate(float res)
				{
					BuyCallback( res>0f );

					videoButton.enabled = RewardedVideo.canShow;
					videoButton.SetColor( videoButton.enabled ? videoButton.baseColor : videoButton.pressedColor );
				});
				break;
			
			case SHOP_BUTTON_ACTION.OFFERS:
				TapjoyOffers.Instance.ShowFullScreen( TapjoyOffers.EVENT_NAME.SHOP );
				break;
		}

		// Refreshes the bomb counter after every action. BuyCallback refreshes it again when a
		// result arrives later.
		SetValues();

		return result;
	}
	

	private void BuyItem( DM3D_ITEM item )
	{
		_item = item;
		waitText.SetText( Localization.GetText( TEXT_ID.PURCHASE_PROCESSING ) );
		camomile.SetActive( true );
		// Any error from starting the purchase is reported as failure right away.
		if ( DM3D_Purchase.BuyItem( item, BuyCallback ) != AM_BUY_ERROR.NOT_ERROR)
		{
			BuyCallback( false );
		}
	}


	private void BuyCallback( bool success )
	{
		waitText.SetText( success ? Localization.GetText( TEXT_ID.PURCHASE_OK ) : Localization.GetText( TEXT_ID.PURCHASE_FAIL ) );

		if ( success )
		{
			// UPGRADE also unlocks locations 1 to 3; any other item is only recorded and the
			// counter refreshed.
			switch (_item)
			{
				case DM3D_ITEM.UPGRADE:
					DM3D_Purchase.ItemWasPurchase( _item );
					PlayerProgressDM3D.UnlockLocation( 1 );
					PlayerProgressDM3D.UnlockLocation( 2 );
					PlayerProgressDM3D.UnlockLocation( 3 );
					break;
			}

			if ( _item != DM3D_ITEM.UPGRADE )
			{
				DM3D_Purchase.ItemWasPurchase( _item );
				SetValues();
			}
		}

		camomile.SetActive( false );

		// Runs on success and failure alike, so the screen always leaves the wait state.
		StartCoroutine( GoBack() );
	}


	private IEnumerator GoBack()
	{
		RemoveUpgrade();

		yield return new WaitForSeconds( 1f );

		if ( backMenu != null )
		{
			ActivateMenu( backMenu );
		}
		else
		{
			ClickButton( SHOP_BUTTON_ACTION.UPGRADE_NO );
		}
	}
}
