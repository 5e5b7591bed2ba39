// Stand-in for the Steamworks platform client (Steamworks): the members the game calls. There is
// no Steam here; Init "connects", and throws, as the real client does, for a call that is wrong: an
// app id of 0.
using System;

namespace Steamworks
{
    public struct AppId
    {
        public uint Value;
        public static implicit operator AppId(int value) => new AppId { Value = (uint)value };
        public static implicit operator uint(AppId value) => value.Value;
        public override string ToString() => Value.ToString();
    }

    public static class SteamClient
    {
        public static bool IsValid { get; private set; }
        public static AppId AppId { get; private set; }

        public static void Init(uint appid, bool asyncCallbacks = true)
        {
            if (appid == 0)
                throw new ArgumentException("An app id of 0 is not valid");
            AppId = new AppId { Value = appid };
            IsValid = true;
        }

        public static void Shutdown()
        {
            IsValid = false;
            AppId = default;
        }
    }
}
