using UnityEngine;

namespace DalnoTo
{
    /// <summary>
    /// The animation of a symbol's spine look: which one plays, whether it loops, at what speed.
    /// </summary>
    public class SpineEffect : MonoBehaviour
    {
        public bool m_bPlaying = false;
        public bool m_bLoop = false;
        public float m_fSpeed = 1f;
        public enumSpinAnimationType m_enumAnimationType = enumSpinAnimationType.EnumSpinType_Normal;

        public void PlayActiveAnimation(bool bLoop)
        {
            PlayActiveAnimation(enumSpinAnimationType.EnumSpinType_Normal, bLoop);
        }

        public void PlayActiveAnimation(enumSpinAnimationType animationType, bool bLoop = false, float fSpeed = 1f)
        {
            m_enumAnimationType = animationType;
            m_bLoop = bLoop;
            m_fSpeed = fSpeed;
            m_bPlaying = true;
        }

        public void StopActiveAnimation()
        {
            m_bPlaying = false;
        }
    }
}
