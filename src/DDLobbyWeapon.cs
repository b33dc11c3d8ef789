/*
 * Fills the per-device and per-language layout tables inherited from BaseDeviceDifference for a
 * screen whose text slots are indexed by LobbyIap.EM_TEXT. Init sizes the tables to 13 text slots
 * and 3 other slots and sets font kinds, colors and anchors. It then branches on MyDevice.Type to
 * write positions, and each branch ends by calling one SetTextSize_ helper, which branches again
 * on Global.LocalPath to set font sizes. Slots 0 to 5 hold named texts, slot 6 (EM_TEXT.max) is
 * used as one more text, and slots 7 to 12 form a row of numeric labels filled by loop at every
 * step.
 */
using UnityEngine;

[System.Serializable]
public class DDLobbyWeapon : BaseDeviceDifference
{
	/// <summary>
	/// Indexes into pos_other for this class: weapon is 0, caption_wh is 1 and max is 2, which fits
	/// the three slots made by Init_Other( 3 ). LobbyIap.EM_OTHERPOS numbers caption_wh as 2, so a
	/// read through that enum reaches the slot written here as max.
	/// </summary>
	private enum EM_OTHERPOS
	{
		weapon					= 0 ,
		caption_wh ,
		max
	}
	
	/// <summary>
	/// The two base calls come first, sized 13 and 3, and every index used below stays under those
	/// counts: text slots run to 12 and other slots to 2.
	/// </summary>
	public virtual void Init()
	{
		// Font/pos
		base.Init_Text( 13 );
		
		// Pos
		base.Init_Other( 3 );
		
		// Kill and gold are later filled with plain numbers from the save data, so they share the
		// _Number_2 font kind with the extra row.
		fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].type = (int)MYFONTKIND._Number_2;
		fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].type = (int)MYFONTKIND._Number_2;
		
		// Slots 7 through 12 (EM_TEXT.max+1 up to 12) are the extra row, and all six get the
		// number font and a lower-center anchor.
		for( int i = (int)LobbyIap.EM_TEXT.max+1; i < 13; ++i )
		{
			fontinfo_text[ i ].type = (int)MYFONTKIND._Number_2;
			anchor_text[ i ] = TextAnchor.LowerCenter;
		}
						
		// UI顏色
		fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].color = new Color( 0.68f, 0.06f, 0f );
		fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].color = new Color( 0.93f, 0.89f, 0.16f );
		
		fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].color = new Color( 1f, 1f, 1f );
		fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].color = new Color( 0.93f, 0.89f, 0.16f );
		fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].color = new Color( 0.85f, 0.91f, 0.91f );
		fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].color = new Color( 0.16f, 0.66f, 0.81f );
		
		// Pivot
		anchor_text[ (int)LobbyIap.EM_TEXT.price ] = TextAnchor.UpperRight;
		// Slot 6 is EM_TEXT.max, used here as a real text slot rather than a count, and it is
		// anchored lower-center like the row after it.
		anchor_text[ (int)LobbyIap.EM_TEXT.max ] = TextAnchor.LowerCenter;

		// Device types with no case here get no positions or sizes from this switch.
		switch( MyDevice.Type )
		{
		case DEVICETYPE.iPhone : 
		case DEVICETYPE.iPhone4 : 
		// The three small-screen types share one layout, written in one coordinate space and
		// converted through iPhoneConver.CGM2TextPos. The iPhone4 test below only changes the text
		// sizes and the first-cell size.
		case DEVICETYPE.Android320x480 : 
			// 文字位置
			pos_text[ (int)LobbyIap.EM_TEXT.kill ] = iPhoneConver.CGM2TextPos( new Vector2( 534f, 18f ) );
			pos_text[ (int)LobbyIap.EM_TEXT.gold ] = iPhoneConver.CGM2TextPos( new Vector2( 743f, 18f ) );
			
			pos_text[ (int)LobbyIap.EM_TEXT.name ] = iPhoneConver.CGM2TextPos( new Vector2( 50f, 331f ) );
			pos_text[ (int)LobbyIap.EM_TEXT.price ] = iPhoneConver.CGM2TextPos( new Vector2( 823f, 331f ) );
			pos_text[ (int)LobbyIap.EM_TEXT.caption ] = iPhoneConver.CGM2TextPos( new Vector2( 50f, 418f ) );
			pos_text[ (int)LobbyIap.EM_TEXT.own ] = iPhoneConver.CGM2TextPos( new Vector2( 50f, 376f ) );
			pos_text[ (int)LobbyIap.EM_TEXT.max ] = iPhoneConver.CGM2TextPos( new Vector2( 107f, 302f ) );
			
			// Each extra slot sits one step right of the previous one. With max at 6, slot 7 gets
			// x = 370 + 83 * 1 = 453 and slot 12 gets 370 + 83 * 6 = 868, all at y 261 before
			// conversion.
			for( int i = (int)LobbyIap.EM_TEXT.max+1; i < 13; ++i )
				pos_text[ i ] = iPhoneConver.CGM2TextPos( new Vector2( 370 + 83 * (i-(int)LobbyIap.EM_TEXT.max), 261f ) );
			
			// 其他位置
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.caption_wh ] = new Vector2( 59f, 178f );
			// caption_wh and max are the same for iPhone and iPhone4; only the weapon slot differs
			// between them.
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.max ] = new Vector2( 160f, 178f );
			
			// iPhone4 uses a first cell of 774 by 142, exactly twice the 387 by 71 of the else
			// branch, together with the larger size table.
			if( MyDevice.Type == DEVICETYPE.iPhone4 )
			{
				// 說明內文大小
				this.SetTextSize_iPhone4();
				
				// 第一格的大小
				pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.weapon ] = new Vector2( 774f, 142f );
			}
			else
			{
				// 說明內文大小
				this.SetTextSize_iPhone();

				// 第一格的大小
				pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.weapon ] = new Vector2( 387f, 71f );
			}
			break;
			//-------------
		case DEVICETYPE.iPhone5 : 
			// 第一格的大小
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.caption_wh ] = new Vector2( 59f, 178f );
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.max ] = new Vector2( 160f, 178f );
			// iPhone5 writes its fixed texts as raw values without CGM2TextPos, while the extra
			// row below still goes through the conversion.
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.weapon ] = new Vector2( 955f, 142f );
			
			// 文字位置
			pos_text[ (int)LobbyIap.EM_TEXT.kill ] = new Vector2( 710f, 18f );
			pos_text[ (int)LobbyIap.EM_TEXT.gold ] = new Vector2( 917f, 18f );
			
			pos_text[ (int)LobbyIap.EM_TEXT.name ] = new Vector2( 84f, 331f );
			pos_text[ (int)LobbyIap.EM_TEXT.price ] = new Vector2( 1006f, 331f );
			pos_text[ (int)LobbyIap.EM_TEXT.caption ] = new Vector2( 84f, 418f );
			pos_text[ (int)LobbyIap.EM_TEXT.own ] = new Vector2( 84f, 376f );
			pos_text[ (int)LobbyIap.EM_TEXT.max ] = new Vector2( 109f, 302f );
			
			// Row example: slot 7 gets x = 481 + 90 * 1 = 571 and slot 12 gets 481 + 540 = 1021,
			// before conversion.
			for( int i = (int)LobbyIap.EM_TEXT.max+1; i < 13; ++i )
				pos_text[ i ] = iPhoneConver.CGM2TextPos( new Vector2( 481 + 90 * (i-(int)LobbyIap.EM_TEXT.max), 261f ) );
			
			// iPhone5 reuses the iPhone4 size table, so a change there affects both devices.
			this.SetTextSize_iPhone4();
			break;
			//-------------
		case DEVICETYPE.iPad : 
			// 第一格的大小
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.weapon ] = new Vector2( 774f, 142f );
			
			// iPad, like the Android case below, writes all positions as raw values with no
			// CGM2TextPos conversion.
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.caption_wh ] = new Vector2( 99, 221 );
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.max ] = new Vector2( 200, 221 );
			
			// 文字位置
			pos_text[ (int)LobbyIap.EM_TEXT.kill ] = new Vector2( 540, 28 );
			pos_text[ (int)LobbyIap.EM_TEXT.gold ] = new Vector2( 748, 28 );
			
			pos_text[ (int)LobbyIap.EM_TEXT.name ] = new Vector2( 84, 431 );
			pos_text[ (int)LobbyIap.EM_TEXT.price ] = new Vector2( 856, 431 );
			pos_text[ (int)LobbyIap.EM_TEXT.caption ] = new Vector2( 84, 509 );
			pos_text[ (int)LobbyIap.EM_TEXT.own ] = new Vector2( 84, 470 );
			pos_text[ (int)LobbyIap.EM_TEXT.max ] = new Vector2( 142, 345 );
			
			// Slot 7 lands at x 400 + 102 = 502 and slot 12 at 400 + 102 * 6 = 1012, all at y 308.
			for( int i = (int)LobbyIap.EM_TEXT.max+1; i < 13; ++i )
				pos_text[ i ] = new Vector2( 400 + 102 * (i-(int)LobbyIap.EM_TEXT.max), 308 );
			
			// 說明內文大小
			this.SetTextSize_iPad();
			break;
			//-------------
		case DEVICETYPE.Android480x800 : 
			// 第一格的大小
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.weapon ] = new Vector2( 720f, 114f );
			
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.caption_wh ] = new Vector2( 97, 133 );
			pos_other[ (int)DDLobbyWeapon.EM_OTHERPOS.max ] = new Vector2( 168, 133 );
			
			// 文字位置
			pos_text[ (int)LobbyIap.EM_TEXT.kill ] = new Vector2( 455, 14 );
			pos_text[ (int)LobbyIap.EM_TEXT.gold ] = new Vector2( 621, 14 );
			
			pos_text[ (int)LobbyIap.EM_TEXT.name ] = new Vector2( 40, 242 );
			pos_text[ (int)LobbyIap.EM_TEXT.price ] = new Vector2( 706, 242 );
			pos_text[ (int)LobbyIap.EM_TEXT.caption ] = new Vector2( 40, 305 );
			pos_text[ (int)LobbyIap.EM_TEXT.own ] = new Vector2( 40, 275 );
			pos_text[ (int)LobbyIap.EM_TEXT.max ] = new Vector2( 130, 230 );
			
			// Slot 7 lands at x 348 + 64 = 412 and slot 12 at 348 + 384 = 732, all at y 199.
			for( int i = (int)LobbyIap.EM_TEXT.max+1; i < 13; ++i )
				pos_text[ i ] = new Vector2( 348 + 64 * (i-(int)LobbyIap.EM_TEXT.max), 199f );
			
			// 說明內文大小
			this.SetTextSize_android800();
			break;
		}
	}
	
	/// <summary>
	/// Sets font sizes for the iPhone layout. The loop runs before the locale switch, so the extra
	/// row gets size 12 even when Global.LocalPath matches no case. In that event this method
	/// leaves the named slots untouched.
	/// </summary>
	private void SetTextSize_iPhone()
	{
		for( int i = (int)LobbyIap.EM_TEXT.max+1; i < 13; ++i )
			fontinfo_text[ i ].size = 12;
		
		// Only the exact strings En/, zh_TW/, zh_CN/ and Ja/ match, and the two Chinese paths
		// share one table.
		switch( Global.LocalPath )
		{
		case "En/" : 
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 14 - 0;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 14 - 0;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 12 + 4;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 12 + 4;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 12 + 2;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 12 + 4;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 12;
			break;
			//-------------
		case "zh_TW/" : 
		case "zh_CN/" :
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 14 - 0;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 14 - 0;
			
			// Chinese gets the largest name size in this table: 20, against 16 for English and
			// Japanese.
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 12 + 8;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 12 + 4;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 12 + 6;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 12 + 6;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 12 + 2;
			break;
			//-------------
		case "Ja/" : 
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 14 - 0;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 14 - 0;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 12 + 4;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 12 + 4;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 12 + 2;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 12 + 4;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 12 + 2;
			break;
		}
	}
	
	/// <summary>
	/// Has the same shape as SetTextSize_iPhone with roughly doubled sizes, and serves both iPhone4
	/// and iPhone5. The extra row is set to 24 before the locale switch.
	/// </summary>
	private void SetTextSize_iPhone4()
	{
		for( int i = (int)LobbyIap.EM_TEXT.max+1; i < 13; ++i )
			fontinfo_text[ i ].size = 12 + 12;

		switch( Global.LocalPath )
		{
		case "En/" : 
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 32;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 32;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 24;
			break;
			//-------------
		case "zh_TW/" : 
		case "zh_CN/" :
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 32;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 32;
			
			// Chinese raises name to 32 and price, caption and own to 30, while English and
			// Japanese share identical values.
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 32;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 30;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 30;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 30;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 24;
			break;
			//-------------
		case "Ja/" : 
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 32;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 32;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 24;
			break;
		}
	}
	
	/// <summary>
	/// In every listed locale, the row and the kill and gold texts are 24 and max is 24. Only name,
	/// price, caption and own vary, with Chinese using 32 for caption and own.
	/// </summary>
	private void SetTextSize_iPad()
	{
		for( int i = (int)LobbyIap.EM_TEXT.max+1; i < 13; ++i )
			fontinfo_text[ i ].size = 24;
		
		switch( Global.LocalPath )
		{
		case "En/" : 
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 24;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 32;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 24;
			break;
			//-------------
		case "zh_TW/" : 
		case "zh_CN/" :
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 24;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 32;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 32;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 32;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 24;
			break;
			//-------------
		case "Ja/" : 
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 24;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 32;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 24;
			break;
		}
	}
	
	/// <summary>
	/// For Android 480x800 the row is 16, kill and gold are 24 and max is 20 in every listed
	/// locale. Only Chinese raises name and price to 28.
	/// </summary>
	private void SetTextSize_android800()
	{
		for( int i = (int)LobbyIap.EM_TEXT.max+1; i < 13; ++i )
			fontinfo_text[ i ].size = 16;
			
		switch( Global.LocalPath )
		{
		case "En/" : 
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 24;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 20;
			break;
			//-------------
		case "zh_TW/" : 
		case "zh_CN/" :
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 24;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 28;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 20;
			break;
			//-------------
		case "Ja/" : 
			// kill, gold數字
			fontinfo_text[ (int)LobbyIap.EM_TEXT.kill ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.gold ].size = 24;
			
			fontinfo_text[ (int)LobbyIap.EM_TEXT.name ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.price ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.caption ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.own ].size = 24;
			fontinfo_text[ (int)LobbyIap.EM_TEXT.max ].size = 20;
			break;
		}
	}
}
