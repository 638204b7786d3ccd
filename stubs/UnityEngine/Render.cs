// Stand-in for rendering and animation state: Renderer, SpriteRenderer, MeshRenderer, Material, Shader,
// CompareFunction, ParticleSystem, Animator with its controller and clips. Nothing is drawn or animated.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum CompareFunction
    {
        Disabled = 0,
        Never = 1,
        Less = 2,
        Equal = 3,
        LessEqual = 4,
        Greater = 5,
        NotEqual = 6,
        GreaterEqual = 7,
        Always = 8
    }
}

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<int, float> m_mapValues = new Dictionary<int, float>();

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            m_mapValues = new Dictionary<int, float>(source.m_mapValues);
        }

        public void SetInt(int nameID, int value)
        {
            m_mapValues[nameID] = value;
        }

        public void SetFloat(int nameID, float value)
        {
            m_mapValues[nameID] = value;
        }

        public int GetInt(int nameID)
        {
            return (int)GetFloat(nameID);
        }

        public float GetFloat(int nameID)
        {
            float f;
            m_mapValues.TryGetValue(nameID, out f);
            return f;
        }
    }

    public static class Shader
    {
        private static Dictionary<string, int> s_mapIds = new Dictionary<string, int>();

        // the same name gives the same id for the life of the process
        public static int PropertyToID(string name)
        {
            int nId;
            if (!s_mapIds.TryGetValue(name, out nId))
            {
                nId = s_mapIds.Count + 1;
                s_mapIds[name] = nId;
            }
            return nId;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        [SerializeField]
        private Material m_material;
        private bool m_bOwnMaterial;

        // as in Unity, the first read gives this renderer its own copy of the shared material (a blank one if none)
        public Material material
        {
            get
            {
                if (!m_bOwnMaterial)
                {
                    m_material = m_material == null ? new Material() : new Material(m_material);
                    m_bOwnMaterial = true;
                }
                return m_material;
            }
            set
            {
                m_material = value;
                m_bOwnMaterial = true;
            }
        }

        // the material as it is, no copy made (a blank one if none)
        public Material sharedMaterial
        {
            get
            {
                if (m_material == null)
                {
                    m_material = new Material();
                }
                return m_material;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size;
    }

    public class MeshRenderer : Renderer
    {
    }

    // only EffectCache's world-space effects use it (clearing a cached one before reuse)
    public class ParticleSystem : Component
    {
        public float startDelay;

        public void Clear()
        {
        }
    }

    public class AnimationClip : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips;

        internal RuntimeAnimatorController(params string[] arrClips)
        {
            animationClips = new AnimationClip[arrClips.Length];
            for (int i = 0; i < arrClips.Length; i++)
            {
                animationClips[i] = new AnimationClip();
                animationClips[i].name = arrClips[i];
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_nHash;

        public int fullPathHash { get { return m_nHash; } }
    }

    // remembers the last state played; nothing waits on a state
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController("default");
        private AnimatorStateInfo m_stateInfo;

        public static int StringToHash(string name)
        {
            int nHash = 17;
            foreach (char c in name)
            {
                nHash = nHash * 31 + c;
            }
            return nHash;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0)
        {
            m_stateInfo.m_nHash = stateNameHash;
        }

        // parameters drive only transitions, which nothing here plays
        public void SetInteger(string name, int value)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return m_stateInfo;
        }
    }
}
