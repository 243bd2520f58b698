/*
 * Debug popup that holds a list of tab objects and exposes typed, reflection-based access to
 * DebugSettings properties by name. Start waits for the base start, then for Rules and
 * GameProgress to load, and only then adds one tab per entry in the tabs list. SelectedTab records
 * the last chosen tab and ignores NoChange. Opening the popup reselects that tab, and Toggle and
 * ToggleOff open or close the popup through FSM state changes. The static GetValue and SetValue
 * resolve a setting's PropertyInfo once, cache it by name, and read or write it on the
 * DebugSettings singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using Brimedor.Village;
using UnityEngine;
using UnityEngine.UI;

using PropertyInfo = System.Reflection.PropertyInfo;

namespace Brimedor.Debug
{
	public class DebugPopup : StateDialogSingleton< DebugPopup >
	{
		public enum TabIndex
		{
			/// <summary>
			/// NoChange (-1) means "keep the current tab"; Village is 0, Game is 1 and so on, and
			/// Select passes the value as an index among the tabs added in list order.
			/// </summary>
			NoChange = -1,
			Village,
			Game,
			Cheats,
			Campaign,
			Offers,
			Log,
			Console,
			Tutorial,
			Server,
			Analytics,
			Ads,
			Loot
		}

		[ SerializeField ]
		private StateDesc offState;

		[ SerializeField ]
		private RectTransform background;

		[ SerializeField ]
		private List< GameObject > tabs;

		[ SerializeField ]
		private TabController tabController;

		[ NonSerialized ]
		private TabIndex selectedTab;

		public TabIndex SelectedTab
		{
			get { return selectedTab; }
			// Ignoring NoChange lets callers pass it to keep the previous selection.
			set
			{
				if ( value != TabIndex.NoChange )
					selectedTab = value;
			}
		}

		[ UsedImplicitly ]
		public override IEnumerator Start()
		{
			// Order matters: the base start runs first, then Rules must be loaded, and AddTabs
			// itself waits for GameProgress.
			yield return StartCoroutine( base.Start() );

			while ( !Rules.IsLoaded )
				yield return null;

			yield return StartCoroutine( AddTabs() );
		}

		protected override void Initialize()
		{
			base.Initialize();

			// InitializeValue applies the same DebugSettings default, so static lookups also work
			// before Initialize runs.
			if ( settingsType == null )
				settingsType = typeof ( DebugSettings );
		}

		protected override void Open()
		{
			// Reselects the remembered tab once the popup opens, so reopening shows the last tab.
			Open( () =>
			{
				Select( SelectedTab );
			} );
		}

		private IEnumerator AddTabs()
		{
			while ( !GameProgress.IsLoaded )
				yield return null;

			for ( int i = 0; i < tabs.Count; i++ )
			{
				GameObject tab = tabs[ i ];
				// Labels carry the function-key hint by position, for example the third tab named
				// "Cheats" becomes "(F3) Cheats".
				tabController.AddTab( "(F" + ( i + 1 ) + ") " + tab.name, tab );
			}
		}

		private void OnTabClicked( TabIndex index, bool arg0, GameObject tab )
		{
			// Only activation updates SelectedTab, so deactivating a tab does not change the
			// remembered selection.
			tab.SetActive( arg0 );
			if ( arg0 )
				SelectedTab = index;
		}

		/// <summary>
		/// Unlike Select, this also stores the tab, so it survives a close and reopen.
		/// </summary>
		public void SelectTab( TabIndex tab )
		{
			if ( tab != TabIndex.NoChange )
			{
				SelectedTab = tab;
				Select( tab );
			}
		}

		private void Select( TabIndex tabOverride )
		{
			if ( tabOverride != TabIndex.NoChange )
				tabController.SelectTab( ( int ) tabOverride );
		}

		/// <summary>
		/// Maps setting names to their DebugSettings properties, so each name is resolved by
		/// reflection once.
		/// </summary>
		private static Dictionary< string, PropertyInfo > settings = new Dictionary< string, PropertyInfo >();

		public static PropertyInfo InitializeValue( string settingName )
		{
			PropertyInfo property = settings.TryGetValue( settingName );
			if ( property == null )
			{
				if ( settingsType == null )
					settingsType = typeof ( DebugSettings );
				property = settingsType.GetProperty( settingName );
				settings[ settingName ] = property;
			}

			return property;
		}

		public static T GetValue< T >( string settingName )
		{
			PropertyInfo property = InitializeValue( settingName );

			try
			{
				// Any failure, including an unknown name (null property) or a value that cannot be
				// cast to T, is caught, logged as "Could not find", and yields default(T).
				var value = ( T ) property.GetValue( Singleton< DebugSettings >.Instance, null );
				return value;
			}
			catch ( Exception )
			{
				Log.Error( "Debug", "Could not find " + settingName );
			}

			return default( T );
		}

		public static void SetValue< T >( string settingName, T value )
		{
			PropertyInfo property = InitializeValue( settingName );
			// There is no catch here, so an unknown name or a value of the wrong type throws to
			// the caller.
			property.SetValue( Singleton< DebugSettings >.Instance, value, null );
		}

		public void Toggle( TabIndex tabIndex )
		{
			SelectedTab = tabIndex;

			// Closing goes to offState within the current FSM; opening re-enters Scene.State,
			// after which Open selects the tab stored above.
			if ( IsOpen )
				FSMService.Go( Scene.State.FSM, offState );
			else
				FSMService.Go( Scene.State );
		}

		public void ToggleOff()
		{
			FSMService.Go( Scene.State.FSM, offState );
		}

		private static Type settingsType;
	}
}
