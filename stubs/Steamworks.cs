// Stand-in for the Steam client and its C# binding (Steamworks, SteamManager), which can't be had
// here: a running client with a signed-in user, named by STEAM_ID and STEAM_PERSONA. Achievements are
// kept while the program runs; the host opens and closes the overlay through Callback.Dispatch.
using System;
using System.Collections.Generic;
using System.Linq;

public class SteamManager : UnityEngine.MonoBehaviour
{
    public static bool Initialized { get { return true; } }
}

namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong id) { m_SteamID = id; }

        public override string ToString() { return m_SteamID.ToString(); }
    }

    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() { return new CSteamID(ulong.Parse(Environment.GetEnvironmentVariable("STEAM_ID") ?? "76561190000000001")); }
    }

    public static class SteamFriends
    {
        public static string GetPersonaName() { return Environment.GetEnvironmentVariable("STEAM_PERSONA") ?? "Player"; }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> set = new HashSet<string>(), stored = new HashSet<string>();

        public static bool SetAchievement(string name)
        {
            set.Add(name);
            return true;
        }

        public static bool GetAchievement(string name, out bool achieved)
        {
            achieved = set.Contains(name);
            return true;
        }

        public static bool StoreStats()
        {
            string[] fresh = set.Except(stored).ToArray();
            stored.UnionWith(fresh);
            if (fresh.Length > 0) { Console.WriteLine("Steam: achievement stored: " + string.Join(", ", fresh)); }
            return true;
        }

        public static bool ResetAllStats(bool achievementsToo)
        {
            if (achievementsToo) { set.Clear(); stored.Clear(); }
            return true;
        }
    }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        static readonly List<DispatchDelegate> handlers = new List<DispatchDelegate>();

        public static Callback<T> Create(DispatchDelegate func)
        {
            handlers.Add(func);
            return new Callback<T>();
        }

        // Calls the handlers whose script is still in play, as the client does when the event comes.
        public static void Dispatch(T param)
        {
            foreach (DispatchDelegate handler in handlers.ToArray())
            {
                if (!(handler.Target is UnityEngine.Object owner) || owner != null) { handler(param); }
            }
        }
    }
}
