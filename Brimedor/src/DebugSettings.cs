/*
 * Exposes debug switches as properties backed by the Debug section of the LocalSettings data, or
 * by a private default object until that data has loaded. Each stored setter writes the value,
 * then calls SetDirty, which marks LocalSettings as changed and raises SettingsChanged. Some
 * setters also push the value at once to another system, such as the log, the collision and
 * targeting overlays or the tutorials. Update keeps mojo at a fixed value while infinite mojo is
 * on, and a few values live only in this instance and are never stored.
 */
using System;
using JetBrains.Annotations;
using TrollsModel;
using TrollsModel.Push;

/// <summary>
/// Debug switches stored inside LocalSettings. Every getter is gated by IsDebug, so reads return
/// false, 0, null or empty whatever is stored.
/// </summary>
public class DebugSettings : ServiceSingleton<DebugSettings>
{
	/// <summary>
	/// Raised by every setter that writes into Data. ServerInstability, NoVikings and BadRequests
	/// do not raise it.
	/// </summary>
	public static event Action SettingsChanged;

	private static void FireSettingsChanged()
	{
		// With no subscribers the event field is null, so invoking it without this check would
		// throw.
		if (DebugSettings.SettingsChanged != null)
		{
			DebugSettings.SettingsChanged();
		}
	}

	/// <summary>
	/// Before LocalSettings has loaded, writes go to a private default object that is never
	/// uploaded.
	/// </summary>
	private DebugSettingsData Data
	{
		get
		{
			// Only Loaded is checked here, while IsDataLoaded also requires Data and its Debug
			// section to be non-null.
			if (Singleton<LocalSettings>.HasInstance() && Singleton<LocalSettings>.Instance.Loaded)
			{
				return Singleton<LocalSettings>.Instance.Data.Debug;
			}
			return this.emptyData;
		}
	}

	public bool IsDataLoaded
	{
		get
		{
			// True means reads and writes reach the stored LocalSettings object rather than the
			// private default.
			return Singleton<LocalSettings>.HasInstance() && Singleton<LocalSettings>.Instance.Loaded && Singleton<LocalSettings>.Instance.Data != null && Singleton<LocalSettings>.Instance.Data.Debug != null;
		}
	}

	private static void SetDirty()
	{
		// Throws when LocalSettings has no instance, because Instance is used without a
		// HasInstance check.
		Singleton<LocalSettings>.Instance.SetDirty();
		// Handlers run after LocalSettings is marked dirty, so they already see the new value in
		// Data.
		DebugSettings.FireSettingsChanged();
	}

	public string ServerAddress
	{
		get
		{
			// This getter is not gated by IsDebug and returns the stored address as it is.
			return this.Data.ServerAddress;
		}
		set
		{
			this.Data.ServerAddress = value;
			DebugSettings.SetDirty();
		}
	}

	public bool UseCustomServer
	{
		get
		{
			return this.IsDebug && this.Data.UseLocalServer;
		}
		set
		{
			this.Data.UseLocalServer = value;
			DebugSettings.SetDirty();
		}
	}

	public bool LogEverything
	{
		get
		{
			return this.IsDebug && this.Data.LogEverything;
		}
		set
		{
			this.Data.LogEverything = value;
			// The value is also applied to the log directly, so logging changes without anything
			// reading this property.
			Log.LogEverything = value;
			DebugSettings.SetDirty();
		}
	}

	public bool AbilityBars
	{
		get
		{
			return this.IsDebug && this.Data.AbilityBars;
		}
		set
		{
			this.Data.AbilityBars = value;
			DebugSettings.SetDirty();
		}
	}

	public bool StatusBars
	{
		get
		{
			return this.IsDebug && this.Data.StatusBars;
		}
		set
		{
			this.Data.StatusBars = value;
			DebugSettings.SetDirty();
		}
	}

	public bool VillageBuildingInfo
	{
		get
		{
			return this.IsDebug && this.Data.BuildingInfo;
		}
		set
		{
			this.Data.BuildingInfo = value;
			DebugSettings.SetDirty();
		}
	}

	public bool ServerLog
	{
		get
		{
			return this.IsDebug && this.Data.ServerLog;
		}
		set
		{
			this.Data.ServerLog = value;
			DebugSettings.SetDirty();
		}
	}

	public bool Collision
	{
		get
		{
			return this.IsDebug && this.Data.Collision;
		}
		set
		{
			this.Data.Collision = value;
			// The overlay is updated only if it exists. Otherwise the value is just stored and
			// used when something reads it later.
			if (Singleton<DebugCollision>.HasInstance())
			{
				Singleton<DebugCollision>.Instance.Show = value;
			}
			DebugSettings.SetDirty();
		}
	}

	public bool Targeting
	{
		get
		{
			return this.IsDebug && this.Data.Targeting;
		}
		set
		{
			this.Data.Targeting = value;
			if (Singleton<DebugTargeting>.HasInstance())
			{
				Singleton<DebugTargeting>.Instance.Show = value;
			}
			DebugSettings.SetDirty();
		}
	}

	public bool ReservedTiles
	{
		get
		{
			return this.IsDebug && this.Data.ReservedTiles;
		}
		set
		{
			this.Data.ReservedTiles = value;
			DebugSettings.SetDirty();
		}
	}

	public bool FastSkip
	{
		get
		{
			return this.IsDebug && this.Data.FastSkip;
		}
		set
		{
			this.Data.FastSkip = value;
			DebugSettings.SetDirty();
		}
	}

	public bool SkipTutorials
	{
		get
		{
			return this.IsDebug && this.Data.SkipTutorials;
		}
		set
		{
			this.Data.SkipTutorials = value;
			// Only turning the switch on finishes the current tutorial. Turning it off leaves
			// tutorial state alone.
			if (value)
			{
				Tutorials.FinishCurrentTutorial();
			}
			DebugSettings.SetDirty();
		}
	}

	public bool FSM
	{
		get
		{
			return this.IsDebug && this.Data.FSM;
		}
		set
		{
			this.Data.FSM = value;
			DebugSettings.SetDirty();
		}
	}

	public bool GodMode
	{
		get
		{
			return this.IsDebug && this.Data.GodMode;
		}
		set
		{
			this.Data.GodMode = value;
			DebugSettings.SetDirty();
		}
	}

	public bool InfiniteMojo
	{
		get
		{
			return this.IsDebug && this.Data.InfiniteMojo;
		}
		set
		{
			this.Data.InfiniteMojo = value;
			DebugSettings.SetDirty();
		}
	}

	public bool FastRecharge
	{
		get
		{
			return this.IsDebug && this.Data.FastRecharge;
		}
		set
		{
			this.Data.FastRecharge = value;
			DebugSettings.SetDirty();
		}
	}

	public bool ShowLocalizationKeys
	{
		get
		{
			return this.IsDebug && this.Data.ShowLocalizationKeys;
		}
		set
		{
			this.Data.ShowLocalizationKeys = value;
			DebugSettings.SetDirty();
		}
	}

	public bool DebugButtons
	{
		get
		{
			return this.IsDebug && this.Data.DebugButtons;
		}
		set
		{
			this.Data.DebugButtons = value;
			DebugSettings.SetDirty();
		}
	}

	public int OverrideVikingLevel
	{
		get
		{
			// Returns 0 rather than the stored level whenever IsDebug is false.
			return (!this.IsDebug) ? 0 : this.Data.OverrideVikingLevel;
		}
		set
		{
			this.Data.OverrideVikingLevel = value;
			DebugSettings.SetDirty();
		}
	}

	public int OverrideTrollLevel
	{
		get
		{
			return (!this.IsDebug) ? 0 : this.Data.OverrideTrollLevel;
		}
		set
		{
			this.Data.OverrideTrollLevel = value;
			DebugSettings.SetDirty();
		}
	}

	[UsedImplicitly]
	public void Update()
	{
		// Because IsDebug is false, Update returns here on every frame and the mojo step below is
		// not reached.
		if (!this.IsDebug)
		{
			return;
		}
		// The Value != 500 test skips the update on frames where mojo is already 500.
		if (this.InfiniteMojo && PausableSingleton<Stage>.HasInstance() && PausableSingleton<Stage>.Instance.GeneratedLevel != null && !PausableSingleton<Stage>.Instance.GeneratedLevel.MojoDisabled && PausableSingleton<Stage>.Instance.Mojo.Value != 500)
		{
			// Keeps mojo at 500 each frame, except in levels where mojo is disabled.
			PausableSingleton<Stage>.Instance.Mojo.UpdateValueAndApparent(500, false);
		}
	}

	private bool IsDebug
	{
		get
		{
			// A constant false. It gates every getter except ServerAddress, NoVikings and
			// BadRequests, as well as Update.
			return false;
		}
	}

	public bool AlwaysReturnMultipleAccounts
	{
		get
		{
			return this.IsDebug && this.Data.AlwaysReturnMultipleAccounts;
		}
		set
		{
			this.Data.AlwaysReturnMultipleAccounts = value;
			DebugSettings.SetDirty();
		}
	}

	public bool Winrates
	{
		get
		{
			return this.IsDebug && this.Data.Winrates;
		}
		set
		{
			this.Data.Winrates = value;
			DebugSettings.SetDirty();
		}
	}

	public bool StarCounts
	{
		get
		{
			// Star counts show only together with win rates, and turning them on also turns on win
			// rates.
			return this.IsDebug && this.Data.StarCounts && this.Data.Winrates;
		}
		set
		{
			this.Data.StarCounts = value;
			if (value)
			{
				// Going through the Winrates property also calls SetDirty, so turning StarCounts
				// on raises SettingsChanged twice. Turning it off leaves Winrates as it is.
				this.Winrates = true;
			}
			DebugSettings.SetDirty();
		}
	}

	public bool TotalFieldRect
	{
		get
		{
			return this.IsDebug && this.Data.TotalFieldRect;
		}
		set
		{
			this.Data.TotalFieldRect = value;
			DebugSettings.SetDirty();
		}
	}

	public bool GameFieldRect
	{
		get
		{
			return this.IsDebug && this.Data.GameFieldRect;
		}
		set
		{
			this.Data.GameFieldRect = value;
			DebugSettings.SetDirty();
		}
	}

	public bool GridRect
	{
		get
		{
			return this.IsDebug && this.Data.GridRect;
		}
		set
		{
			this.Data.GridRect = value;
			DebugSettings.SetDirty();
		}
	}

	public bool GameCenterDisabled
	{
		get
		{
			return this.IsDebug && this.Data.GameCenterDisabled;
		}
		set
		{
			this.Data.GameCenterDisabled = value;
			DebugSettings.SetDirty();
		}
	}

	public bool PlayGamesDisabled
	{
		get
		{
			return this.IsDebug && this.Data.PlayGamesDisabled;
		}
		set
		{
			this.Data.PlayGamesDisabled = value;
			DebugSettings.SetDirty();
		}
	}

	public PushData StartPushData
	{
		get
		{
			return (!this.IsDebug) ? null : this.Data.StartPushData;
		}
		set
		{
			this.Data.StartPushData = value;
			DebugSettings.SetDirty();
		}
	}

	public PushType StartPushType
	{
		get
		{
			// Goes through the StartPushData getter and returns None when no push data is stored.
			return this.IsDebug && this.StartPushData != null ? this.StartPushData.Type : PushType.None;
		}
		set
		{
			// Creates push data on first use. It reads the stored data directly rather than the
			// StartPushData getter, which returns null while IsDebug is false.
			if (this.Data.StartPushData == null)
			{
				// Assigning through the property calls SetDirty, so the first write here also
				// raises SettingsChanged twice.
				this.StartPushData = new PushData();
			}
			this.Data.StartPushData.Type = value;
			DebugSettings.SetDirty();
		}
	}

	public string StartUpgradeName
	{
		get
		{
			return this.IsDebug && this.StartPushData != null ? this.StartPushData.UpgradeName : string.Empty;
		}
		set
		{
			if (this.Data.StartPushData == null)
			{
				this.StartPushData = new PushData();
			}
			this.Data.StartPushData.UpgradeName = value;
			DebugSettings.SetDirty();
		}
	}

	/// <summary>
	/// An auto-property held only in this instance. It is not stored in Data, not gated by IsDebug
	/// and does not raise SettingsChanged.
	/// </summary>
	public bool NoVikings { get; set; }

	public float ServerInstability
	{
		get
		{
			// Not saved to LocalSettings and does not fire SettingsChanged.
			return (!this.IsDebug) ? 0f : this.serverInstability;
		}
		set
		{
			this.serverInstability = value;
		}
	}

	/// <summary>
	/// Like NoVikings, it is held only in this instance and read without the IsDebug gate.
	/// </summary>
	public bool BadRequests { get; set; }

	private float serverInstability;

	/// <summary>
	/// Readonly, so writes made before LocalSettings loads pile up in this one object for the life
	/// of the service. Nothing here copies them into LocalSettings once it has loaded.
	/// </summary>
	private readonly DebugSettingsData emptyData = new DebugSettingsData();
}
