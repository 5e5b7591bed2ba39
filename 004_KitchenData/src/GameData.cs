using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace KitchenData
{
    /// <summary>
    /// The game data by ID. The host hands the objects in, and each is set up for play as it is
    /// added. The global localisation ships with the data (data/GlobalLocalisation.json).
    /// </summary>
    public class GameData
    {
        public static GameData Main;

        public readonly Dictionary<string, string> GlobalLocalisation;

        readonly Dictionary<int, GameDataObject> Objects = new Dictionary<int, GameDataObject>();

        public GameData(IEnumerable<GameDataObject> objects)
        {
            foreach (GameDataObject obj in objects)
            {
                obj.SetupForGame();
                Objects[obj.ID] = obj;
            }
            using var stream = typeof(GameData).Assembly.GetManifestResourceStream("GlobalLocalisation.json");
            GlobalLocalisation = JsonSerializer.Deserialize<Dictionary<string, string>>(stream);
        }

        /// <summary>
        /// Finds the object with this ID if it is a T; a miss logs a warning when warn_if_fail is set.
        /// </summary>
        public bool TryGet<T>(int id, out T result, bool warn_if_fail = false) where T : GameDataObject
        {
            result = Objects.TryGetValue(id, out GameDataObject obj) ? obj as T : null;
            if (result == null && warn_if_fail)
                Debug.LogWarning($"No {typeof(T).Name} with ID {id} in the game data");
            return result != null;
        }

        public IEnumerable<T> Get<T>() where T : GameDataObject => Objects.Values.OfType<T>();
    }
}
