using System.Collections.Generic;
using KitchenData;
using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// Knows what occupies each tile and which room it is in. Appliances occupy the default layer
    /// of their tile; where two share a tile, the one placed later holds it. Rooms are handed in by
    /// the layout.
    /// </summary>
    [UpdateInGroup(typeof(GameTransitionsCreateGroup))]
    public class TileManager : SystemBase
    {
        readonly Dictionary<IntVector3, Entity> Occupants = new Dictionary<IntVector3, Entity>();
        readonly Dictionary<IntVector3, int> Rooms = new Dictionary<IntVector3, int>();

        public void SetRoom(IntVector3 tile, int room) => Rooms[tile] = room;

        /// <summary>
        /// The room of a tile; 0 where the layout gave none.
        /// </summary>
        public int GetRoom(IntVector3 tile) => Rooms.TryGetValue(tile, out int room) ? room : 0;

        public Entity GetOccupant(IntVector3 tile, OccupancyLayer layer = OccupancyLayer.Default) =>
            layer == OccupancyLayer.Default && Occupants.TryGetValue(tile, out Entity occupant) ? occupant : default;

        protected override void OnUpdate()
        {
            Occupants.Clear();
            Entities.WithAll<CAppliance>().WithNone<CDoesNotOccupy>().ForEach((Entity e, in CPosition pos) =>
            {
                Occupants[(IntVector3)pos] = e;
            }).WithoutBurst().Run();
        }
    }
}
