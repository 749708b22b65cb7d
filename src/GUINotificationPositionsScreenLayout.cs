/*
 * Panel that adds a child layout holding a badge icon and a caption, which show how many open
 * positions the model reports. SetOpenPositionNotification creates both widgets and turns on
 * polling. Update then refreshes them at most about once per real-time second. Each refresh hides
 * the badge when logged out or when the count is zero.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUINotificationPositionsScreenLayout : GUILayoutPanel
	{
		public GUINotificationPositionsScreenLayout (PrivotiaApplicationBase app, string layout) : base( app, layout)
		{
			// Layout is assigned before SetOpenPositionNotification runs, because that method adds
			// the icon and caption to it.
			AddChild( Layout = new GUILayoutPanel(app, AppLayoutNames.Unity_BIG_TabBTN_Layout));			
			SetOpenPositionNotification ();
		}


		public GUIImage NotificationIcon { get; private set; }
		public GUILabel NotificationCaption { get; private set; }
		public GUILayoutPanel Layout { get; private set; }
		
		public void SetOpenPositionNotification ()
		{
			
			Layout.AddChild( NotificationIcon = new GUIImage( Game, AppLayoutNames.Unity_Notification_icon, Game.Resources.SpriteSheetCommon.Unity_Notification_icon.Name ) );
			// The caption uses the same layout name as the icon, and its "0" text stays only until
			// the first refresh replaces it.
			Layout.AddChild( NotificationCaption = new GUILabel( Game, AppLayoutNames.Unity_Notification_icon, "0", Game.Resources.NotificationFont ) );
			
			mHasOpenPositionsNotification = true;
			
			RefreshOpenPositionsNotification();
		}
		
		private void RefreshOpenPositionsNotification ()
		{
			// When logged out, hides the badge and forgets the cached count, so the first refresh
			// after logging in sets it again.
			if( !Game.Model.Connection.IsLoggedIn )
			{
				NotificationIcon.Visible = false;
				NotificationCaption.Visible = false;
				mOpenPositionsCount = -1;
				return;
			}
			
			// The count is capped at 99 so the caption never exceeds two digits; 150 open
			// positions show as 99.
			var count = Math.Min( Game.Model.CountOpenPositions(), 99 );
			// Only touches visibility and text when the count changes; the cache starts at -1, so
			// the first refresh always sets them.
			if( count != mOpenPositionsCount ) 
			{
				NotificationIcon.Visible = count > 0;
				NotificationCaption.Visible = count > 0;
				mOpenPositionsCount = count;
			
				NotificationCaption.Text = mOpenPositionsCount.ToString();	
			}
		}
		
		bool mHasOpenPositionsNotification = false;
		int mOpenPositionsCount = -1;
		float mLastTimeNotificationRefresh = 0;
		/// <summary>
		/// Refresh interval in seconds, checked against Time.realtimeSinceStartup, so
		/// Time.timeScale does not affect it.
		/// </summary>
		float mTimeToRefreshNotification = 1f;
		
		protected override void Update () {
			base.Update ();
			
			if( mHasOpenPositionsNotification && ( Time.realtimeSinceStartup - mLastTimeNotificationRefresh > mTimeToRefreshNotification ) )
			{
				mLastTimeNotificationRefresh = Time.realtimeSinceStartup;
				RefreshOpenPositionsNotification();
			}
		}
		
	}
}
