/*
 * Plays and stops Spine animations on every deck cell for the test-video level. A static map from
 * cell key to SpineEffect remembers what is playing: PlayDeckSpineEffect adds to it and skips
 * cells that are already there, and stopAllSpineEffect stops each stored effect and clears the
 * map.
 */
using UnityEngine;
using DalnoTo;
using System.Collections.Generic;

namespace DalnoTo
{
    public class TestVideoFunc
    {
        static Dictionary<int, SpineEffect> m_mapSpineEffects = new Dictionary<int, SpineEffect>();
        
        /// <summary>
        /// stop the spine animation.
        /// </summary>
        public static void stopAllSpineEffect() {
            foreach (SpineEffect effect in m_mapSpineEffects.Values) {
                effect.StopActiveAnimation();
            }
            m_mapSpineEffects.Clear();
        }
        public static void PlayDeckSpineEffect() {
            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    // Keys are reel-major: with RowCount 3, reel 2 row 1 gives key 7. Cells
                    // without a SpineEffect are skipped and stay out of the map.
                    int nKey = SlotsGame.instance.RowCount * i + j;
                    if (m_mapSpineEffects.ContainsKey(nKey))
                        continue;

                    SpineEffect effect = SlotsGame.instance.Reels[i].Symbols[j].GetComponent<SpineEffect>();
                    if (effect != null) {
                        effect.PlayActiveAnimation(enumSpinAnimationType.EnumSpinType_Normal, true, 2);
                        m_mapSpineEffects.Add(nKey, effect);
                    }
                }
            }
        }
    }
}
