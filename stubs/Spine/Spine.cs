// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton colour and atlas materials as plain state.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    /// <summary>
    /// Skeleton keeps only alpha and renderers draw nothing, unlike Spine, whose Skeleton has
    /// colour, bones and slots.
    /// </summary>
    public class Skeleton
    {
        public float a = 1;

        public float A
        {
            get { return a; }
            set { a = value; }
        }
    }
}

namespace Spine.Unity
{
    public class AtlasAsset : UnityEngine.Object
    {
        public Material[] materials = new Material[0];
    }

    public class SkeletonDataAsset : UnityEngine.Object
    {
        public AtlasAsset[] atlasAssets = new AtlasAsset[0];
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        private Skeleton m_skeleton = new Skeleton();
        private Dictionary<Material, Material> m_mapMaterialOverride = new Dictionary<Material, Material>();

        public Skeleton Skeleton
        {
            get { return m_skeleton; }
        }

        public Dictionary<Material, Material> CustomMaterialOverride
        {
            get { return m_mapMaterialOverride; }
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
    }
}
