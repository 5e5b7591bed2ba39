/*
 * Builds a navigation mesh at startup from physics colliders under the surface, after giving the
 * surface object a thin flat box collider on a layer the build includes.
 */
using Kitchen;
using UnityEngine;
using UnityEngine.AI;

namespace Kitchen
{
    public class TutorialNavSurface : MonoBehaviour
    {
        public NavMeshSurface Surface;
        
        public void Start()
        {
            Build();
        }

        public void Build()
        {
            Surface.collectObjects = CollectObjects.Children;
            Surface.layerMask = LayerMask.GetMask("Statics", "NavMesh Level Geometry");
            Surface.tileSize = 32;
            Surface.overrideTileSize = true;
            Surface.voxelSize = 0.075f;
            Surface.overrideVoxelSize = true;
            Surface.useGeometry = NavMeshCollectGeometry.PhysicsColliders;
            // Reusing an existing box collider keeps repeated Build calls from adding more.
            BoxCollider collider = Surface.gameObject.GetComponent<BoxCollider>();
            if (collider == null) {
                collider = Surface.gameObject.AddComponent<BoxCollider>();
            }
            collider.center = new Vector3(0, 0, 0);
            // A 70 by 10 floor, 0.01 thick, centred on the surface object.
            collider.size = new Vector3(70, 0.01f, 10);
            // Puts the object on a layer in the mask set above, so the build takes in its own
            // collider.
            GameObjectExtensions.SetLayer(Surface.gameObject, LayerMask.NameToLayer("NavMesh Level Geometry"));
            
            Surface.BuildNavMesh();
        }
    }
}
