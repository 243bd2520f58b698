/*
 * Holds per-device preferences (audio volumes, language, vibration, display toggles and push
 * notification choices) in a LocalSettingsData loaded through ProtobufSettings. OnLoaded adjusts
 * the loaded data, and ProtobufSettings fires its loaded listeners only after that hook returns,
 * so listeners see the adjusted values. Most setters compare with the stored value and call
 * SetDirty only on a change, leaving the actual write to the base class's next Update.
 */
using System;
using System.Linq;
using TrollsModel;
using TrollsModel.Push;
using Polyglot;

public class LocalSettings : ProtobufSettings<LocalSettings, LocalSettingsData>
{
    protected override void OnLoaded(bool success)
    {
        if (!success)
        {
            // Success is false only when neither a local nor a cloud string existed, so a first
            // launch gets Data.Reset applied.
            Data.Reset();
        }

        // A value of -1 marks that no language has been chosen, and the localization fallback is
        // stored; otherwise the stored value is applied to Localization.
        if (Data.Language == -1)
        {
            Data.Language = (int)Localization.Instance.FallbackLanguage;
        }
        else
        {
            Localization.Instance.SelectedLanguage = (Polyglot.Language)Data.Language;
        }

        // MojoCallback push is switched off on each load where it is found enabled; the check
        // itself adds a disabled entry if the type has none.
        if (IsPushEnabled(PushType.MojoCallback))
        {
            SetPushEnabled(PushType.MojoCallback, false);
        }

        base.OnLoaded(success);
    }

    public bool Vibration
    {
        get { return Data.Vibrate; }
        set
        {
            if (value == Data.Vibrate)
            {
                return;
            }

            Data.Vibrate = value;
            SetDirty();
        }
    }

    public bool Healthbars
    {
        get { return Data.Healthbars; }
        set
        {
            if (value == Data.Healthbars)
            {
                return;
            }

            Data.Healthbars = value;
            SetDirty();
        }
    }

    public float MusicVolume
    {
        get
        {
            return Data.MusicVolume;
        }
        set
        {
            // Changes smaller than 0.01 are ignored: from 0.5, setting 0.505 keeps 0.5 and queues
            // no save, while 0.52 is stored.
            if (Math.Abs(value - Data.MusicVolume) < 0.01f)
            {
                return;
            }

            Data.MusicVolume = value;
            SetDirty();
        }
    }

    public float SfxVolume
    {
        get
        {
            return Data.SoundVolume;
        }
        set
        {
            if (Math.Abs(value - Data.SoundVolume) < 0.01f)
            {
                return;
            }

            Data.SoundVolume = value;
            SetDirty();
        }
    }

    public float UIVolume
    {
        get
        {
            return Data.UIVolume;
        }
        set
        {
            if (Math.Abs(value - Data.UIVolume) < 0.01f)
            {
                return;
            }

            Data.UIVolume = value;
            SetDirty();
        }
    }

    public int Language
    {
        get
        {
            return Data.Language;
        }
        set
        {
            // object.Equals boxes both ints and compares their values, so equal numbers return
            // early.
            if (object.Equals(value, Data.Language))
            {
                return;
            }

            Data.Language = value;
            SetDirty();
        }
    }

    public bool DamageNumbers
    {
        get
        {
            return Data.DamageNumbers;
        }
        set
        {
            if (value == Data.DamageNumbers)
            {
                return;
            }

            Data.DamageNumbers = value;
            SetDirty();
        }
    }

    public bool MojoNumbers
    {
        get { return Data.MojoNumbers; }
        set
        {
            if (value == Data.MojoNumbers)
            {
                return;
            }

            Data.MojoNumbers = value;
            SetDirty();
        }
    }

    public bool AnyPushTypeEnabled
    {
        get { return Data.PushEnabled.Any(entry => entry.Value); }
    }

    public bool IsPushEnabled(PushType type)
    {
        // Promotion and General have no switch of their own here; they report enabled when any
        // push type is enabled.
        if (type == PushType.Promotion || type == PushType.General)
        {
            return Data.PushEnabled.Any(pushEnabled => pushEnabled.Value);
        }

        if (Data.PushEnabled.ContainsKey(type))
        {
            return Data.PushEnabled[type];    
        }

        // A type not yet present is added as disabled and queues a save, so this query can write
        // data.
        Data.PushEnabled.Add(type, false);
        SetDirty();
        return false;

    }

    public void SetPushEnabled(PushType type, bool pushEnabled)
    {
        // Always queues a save, even when the value is unchanged; enabling also notifies
        // LocalPushService.
        Data.PushEnabled.AddOrUpdate(type, pushEnabled);
        SetDirty();
        
        if (pushEnabled)
        {
            LocalPushService.Instance.PushEnabled();
        }
    }
}
