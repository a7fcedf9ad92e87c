using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace App
{
    /// <summary>
    /// The program's settings and state, shared by every window. Values with a natural source
    /// take it from there; values the code reads from the settings table are set where it reads
    /// that table (MainWindow.RestoreWindowState); the rest keep their defaults until something
    /// sets them. Service addresses and keys live in hidden strings the code does not show, so
    /// they stay null.
    /// </summary>
    public static class AppSettings
    {
        #region paths
        /// <summary>The program's folder, without a trailing separator. App.OnStartup sets it again from the same source.</summary>
        public static string AppDirectory = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>
        /// The program's folder in the user's documents, the one App.EnsureDocumentsFolder creates
        /// and copies the database into.
        /// </summary>
        public static string DataDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), EmbeddedStrings.ReadEmbeddedString(16312)); }
        }

        /// <summary>Logs are written beside the program, where App.OnStartup also points UI.LogManager.</summary>
        public static string LogDirectory = AppDirectory;

        /// <summary>True once the documents folder holding the database exists.</summary>
        public static bool HasLocalData
        {
            get { return Directory.Exists(DataDirectory); }
        }
        #endregion

        #region names and versions
        public static readonly string AppName = Assembly.GetExecutingAssembly().GetName().Name;
        public static readonly string Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>The file name of the running program, which the file associations start.</summary>
        public static readonly string ExecutableName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
        public static readonly string Hostname = Environment.MachineName;
        public static string EntOpenVer;

        /// <summary>
        /// The comma-separated list of music extensions, the same list MainWindow registers as file
        /// types when it is not portable.
        /// </summary>
        public static string SupportedExtensions
        {
            get { return EmbeddedStrings.ReadEmbeddedString(996); }
        }
        #endregion

        #region flags
        public static bool AutoClosePanel;
        public static bool AutoUpdate;
        public static bool DisableAnimations;
        public static bool DisableEffects;
        public static bool DisableNotifications;
        public static bool HideDetails;
        public static bool HideSpectrum;
        public static bool IsCompact;
        public static bool IsListToggle;
        public static bool IsMenuMode;
        public static bool IsPlayOptionsMenu;
        public static bool IsPortable;
        public static bool IsThemed;
        public static bool LowEffects;
        public static bool MenuEnabled;
        public static bool ShowHints;
        public static bool ShowStartupMessage;
        public static bool SilentMode;
        public static bool SimpleMode;
        public static bool StartupOptionEnabled;
        public static bool SuppressTrackInfo;
        public static bool UseDefaultEncoding;
        public static bool dragg;
        public static string MiddleTextSetting;
        public static string BottomTextSetting;
        public static string ClientId;
        #endregion

        #region screen
        /// <summary>96 divided by the screen's DPI; 1 on a 96 DPI screen. App.SetDPI sets it.</summary>
        public static double DpiScale = 1d;
        /// <summary>The screen's DPI. App.SetDPI sets it.</summary>
        public static double PercentToScreen = 96d;
        #endregion

        #region account and services
        public static bool IsAccountSet;
        public static bool IsLoggedIn;
        public static string AccountId;
        public static string AccountName;
        public static string ApiKey;
        public static string SessionKey;
        public static string SessionToken;
        public static string SignKey;
        public static string ServiceUrl;
        public static string Cloudurl;
        public static string UpdateUrl;
        public static string WebUrl;
        public static string ShareUrl;
        public static string ShareSuffix;
        public static string CommentUrl;
        #endregion

        #region licence
        // The program starts unregistered: no key, no id, the limited flags on and the full flags
        // off. Only ActivationChecker.RefreshState changes the mode flags, after its check.
        public static string ActivationKey;
        public static string StoredKey;
        public static string RegistrationId;
        public static string InstallId;
        public static string ProductId;
        public static string IdentitySuffix;
        public static string KeySuffix;
        public static bool LimitedModeA = true;
        public static bool LimitedModeB = true;
        public static bool LimitedModeC = true;
        public static bool FullModeA;
        public static bool FullModeB;
        /// <summary>Set by ActivationChecker when a stored key is accepted or rejected.</summary>
        public static bool IsRegistered;
        /// <summary>Off would make ValidateKey accept without checking the key, so it stays on.</summary>
        public static readonly bool VerifyOnStart = true;

        /// <summary>
        /// The feature switches by name. MainWindow.CreateKeyframes fills every key with its
        /// default (Keyframe1..Keyframe10); ActivationChecker.ValidateKey then sets the ones the
        /// key decides.
        /// </summary>
        public static Dictionary<string, bool> Store = new Dictionary<string, bool>();
        public static bool Keyframe1;
        public static bool Keyframe2;
        public static bool Keyframe3;
        public static bool Keyframe4;
        public static bool Keyframe5;
        public static bool Keyframe6;
        public static bool Keyframe7;
        public static bool Keyframe8;
        public static bool Keyframe9;
        public static bool Keyframe10;
        #endregion
    }
}
