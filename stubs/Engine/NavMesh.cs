// Stand-in for the engine's nav-mesh package (UnityEngine.AI): a plain build that gathers the
// sources that the settings select and keeps them as the built data. It makes no mesh.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    public enum CollectObjects { All, Volume, Children }

    public enum NavMeshCollectGeometry { RenderMeshes, PhysicsColliders }

    public class NavMeshSurface : MonoBehaviour
    {
        public CollectObjects collectObjects;
        public int layerMask = ~0;
        public int tileSize;
        public bool overrideTileSize;
        public float voxelSize;
        public bool overrideVoxelSize;
        public NavMeshCollectGeometry useGeometry;

        /// <summary>The colliders that the last build was made from.</summary>
        public List<Collider> BuiltFrom { get; private set; } = new List<Collider>();

        /// <summary>
        /// The stand-in has no scene hierarchy and no renderers, so only physics colliders on this
        /// object itself (its "children" selection) on the masked layers are collected.
        /// </summary>
        public void BuildNavMesh()
        {
            BuiltFrom = collectObjects == CollectObjects.Children && useGeometry == NavMeshCollectGeometry.PhysicsColliders
                ? gameObject.GetComponents<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0).ToList()
                : new List<Collider>();
        }
    }
}
