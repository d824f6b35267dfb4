// Stand-in for the SaveGamePro plug-in (BayatGames.SaveGamePro): Save/Load keep one JSON file per
// key (<key>.json) in Application.persistentDataPath, written with Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace BayatGames.SaveGamePro
{
    public static class SaveGame
    {
        // Strings stay strings (no date sniffing); DateTime values and keys keep their Kind.
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
        };

        public static void Save<T>(string identifier, T value)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PathOf(identifier), JsonConvert.SerializeObject(value, Settings));
        }

        /// <summary>The saved value, or default(T) when nothing is saved under the key.</summary>
        public static T Load<T>(string identifier)
        {
            string path = PathOf(identifier);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Settings) : default(T);
        }

        private static string PathOf(string identifier)
        {
            return Path.Combine(Application.persistentDataPath, identifier + ".json");
        }
    }

    /// <summary>Save options (a parameter type only).</summary>
    public class SaveGameSettings
    {
    }
}

namespace BayatGames.SaveGamePro.Serialization
{
    /// <summary>The writer a savable object writes to (a parameter type only).</summary>
    public interface ISaveGameWriter
    {
    }
}
