/*
 * Keeps one process-wide Steam connection through Steamworks, created in the static constructor
 * and reached through Instance. Init and Shutdown share the initialized flag, and setting AppID
 * while connected reconnects under the new id. Failures are logged as mod-error warnings instead
 * of thrown.
 */
using System;
using Steamworks;
using Kitchen;

namespace Steam
{
    /// <summary>
    /// A C# client singleton for the Steamworks API.
    /// </summary>
    public class Client
    {
        private static readonly Client instance;
        public static Client Instance { get { return instance; } }
        public AppId AppID
        {
            get { return appID;}
            set
            {
                // A different id while connected shuts down first, so Init reconnects with the new
                // value; the same id while connected changes nothing.
                if(initialized && (uint)appID != (uint)value)
                {
                    Shutdown();
                    appID = value;
                    Init();
                }
                else if (!initialized)
                {
                    appID = value;
                }
            }
        }

        private bool initialized = false;
        private AppId appID = 1599600;

        static Client()
        {
            instance = new Client();
        }

        /// <summary>
        /// Connects to Steam.
        /// </summary>
        public bool Init()
        {
            if (initialized)
                return true;

            // Any exception from SteamClient.Init leaves initialized false and is only logged, so
            // callers must check the returned bool.
            try
            {
                SteamClient.Init((uint)AppID, true);
                Log($"Connected to Steam with AppID {SteamClient.AppId}");
                initialized = true;
            }
            catch (Exception e)
            {
                Log($"Failed to connect to Steamworks ({e})");
                initialized = false;
            }
            return initialized;
        }

        /// <summary>
        /// Releases Steam handles.
        /// </summary>
        public bool Shutdown()
        {
            if (initialized)
            {
                try
                {
                    SteamClient.Shutdown();
                    initialized = false;
                }
                catch {}
            }
            // True means disconnected; if SteamClient.Shutdown throws, the flag stays set and this
            // returns false.
            return !initialized;
        }

        void Log(string msg)
        {
            Logger.Warn(LogSource.ModError, msg);
        }
    }
}
