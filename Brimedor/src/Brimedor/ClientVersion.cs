using System;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// The game's own version, as the build names it (Application.version), and the forced-update
    /// gate: the client is valid only while its version is at least the one the server requires at
    /// login.
    /// </summary>
    public class ClientVersion : Singleton<ClientVersion>
    {
        public static string CurrentString
        {
            get { return Application.version; }
        }

        public static Version Current
        {
            get { return new Version(CurrentString); }
        }

        public static string CurrentVerbose
        {
            get { return CurrentString + " (" + LoginSettings.Deployment + ")"; }
        }

        /// <summary>
        /// True until the server has named a required version.
        /// </summary>
        public static bool IsValid
        {
            get { return LoginServer.RequiredVersion == null || Current >= LoginServer.RequiredVersion; }
        }
    }
}
