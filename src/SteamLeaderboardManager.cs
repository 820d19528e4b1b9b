/*
 * Plain class, not a Unity component, with no fields or methods.
 */
using UnityEngine;
using Steamworks;

public class SteamLeaderboardManager {
}
