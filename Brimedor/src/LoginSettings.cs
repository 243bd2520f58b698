using System;
using System.Collections.Generic;
using Brimedor;
using TrollsModel;
using UnityEngine;

public class LoginSettings : ProtobufSettings<LoginSettings, LoginSettingsData>
{
    // ReSharper disable once InconsistentNaming
    private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";

    public static DeploymentType Deployment
    {
#if PRODUCTIVE
        get { return DeploymentType.Live; }
#else
            get { return DeploymentType.Dev; }
#endif
    }

    public static string PlayerId
    {
        get
        {
            return HasInstance() ? Instance.playerIds.TryGetValue(Deployment) : String.Empty;
        }
        set
        {
            if (!HasInstance())
            {
                return;
            }

            LoginSettings settings = Instance;
            if (value == settings.playerIds[Deployment])
            {
                return;
            }
            
            settings.playerIds[Deployment] = value;
            settings.Data.PlayerIds[Deployment] = Encrypt(value);
            settings.SetDirty();
        }
    }
    
    private Dictionary<DeploymentType, string> playerIds = new Dictionary<DeploymentType, string>();

    protected override void OnLoaded(bool success)
    {
        base.OnLoaded(success);

        string playerId = Decrypt(Data.PlayerId);
        if (Data.PlayerIds == null || Data.PlayerIds.IsNullOrEmpty())
        {
            playerIds = new Dictionary<DeploymentType, string>()
            { { DeploymentType.Dev, playerId },
              { DeploymentType.Testing, playerId },
              { DeploymentType.Live, playerId },
            };
            Data.PlayerIds = new Dictionary<DeploymentType, string>()
            { { DeploymentType.Dev, Data.PlayerId },
              { DeploymentType.Testing, Data.PlayerId },
              { DeploymentType.Live, Data.PlayerId },
            };
        }
        else
        {
            playerIds = new Dictionary<DeploymentType, string>()
            { { DeploymentType.Dev, Decrypt(Data.PlayerIds[DeploymentType.Dev]) },
              { DeploymentType.Testing, Decrypt(Data.PlayerIds[DeploymentType.Testing]) },
              { DeploymentType.Live, Decrypt(Data.PlayerIds[DeploymentType.Live]) },
            };
        }
    }

    private static string Decrypt(string cipherText)
    {
        if (string.IsNullOrEmpty(cipherText))
        {
            return string.Empty;
        }

        try
        {
            return StringCipher.Decrypt(cipherText, Key);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    private static string Encrypt(string text)
    {
        return string.IsNullOrEmpty(text) ? string.Empty : StringCipher.Encrypt(text, Key);
    }
}
