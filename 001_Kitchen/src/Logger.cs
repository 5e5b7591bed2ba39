/*
 * Sends messages to Unity's console at info, warning or error level, each prefixed with its source
 * tag in brackets.
 */
using UnityEngine;

namespace Kitchen
{
    public static class Logger
    {
        public static void Log(LogSource source, string message)
        {
            Debug.Log($"[{source}] {message}");
        }
        
        public static void Warn(LogSource source, string message)
        {
            Debug.LogWarning($"[{source}] {message}");
        }
        
        public static void Error(LogSource source, string message)
        {
            Debug.LogError($"[{source}] {message}");
        }
    }

    /// <summary>
    /// Interpolation writes the member's name as the tag, so Twitch yields "[Twitch] message".
    /// </summary>
    public enum LogSource
    {
        Generic,
        Twitch,
        Steam,
        Discord,
        ModError
    }
}
