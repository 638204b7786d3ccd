using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
    /// <summary>
    /// The row each reel uses on one pay line.
    /// </summary>
    [Serializable]
    public class Line
    {
        public int[] Slots;
    }

    public class WinItem
    {
        public int m_nLineID;
        public int m_nSymbolIdx;
        public int m_nHits;
        public float m_fWinGold;
        public bool m_bMixedAnyBar;
        public int nMaxMatchReelID;

        public WinItem(int nLineID, int nSymbolIdx, int nHits, float fWinGold, bool bMixedAnyBar, int nLastReelID)
        {
            m_nLineID = nLineID;
            m_nSymbolIdx = nSymbolIdx;
            m_nHits = nHits;
            m_fWinGold = fWinGold;
            m_bMixedAnyBar = bMixedAnyBar;
            nMaxMatchReelID = nLastReelID;
        }
    }

    /// <summary>
    /// A pay-ways win, keyed by its start symbol; callers add to nWays and fWinGold and store it back.
    /// </summary>
    public struct WinItemNoPayLine
    {
        public int nSymbolIdx;
        public int nHit;
        public int nWays;
        public float fWinGold;

        public WinItemNoPayLine(int idx, int hit, int ways, float win)
        {
            nSymbolIdx = idx;
            nHit = hit;
            nWays = ways;
            fWinGold = win;
        }
    }

    /// <summary>
    /// Simulation counter; a class, since callers change it in place inside a list.
    /// </summary>
    public class TestWinItem
    {
        public int ID;
        public int Hit;
        public float WinGold;

        public TestWinItem(int id)
        {
            ID = id;
        }
    }

    public class TestWinItemNoPayLine
    {
        public int ID;
        public int nHit;
        public float fWinGold;

        public TestWinItemNoPayLine(int id)
        {
            ID = id;
        }
    }

    /// <summary>
    /// A symbol held on a reel across spins; m_goSymbol is null in simulation and m_nReelPos is
    /// negative above row 0.
    /// </summary>
    public class StickySymbol
    {
        public GameObject m_goSymbol;
        public SymbolType m_symbolType;
        public int m_nReelPos;

        public StickySymbol(GameObject goSymbol, SymbolType symbolType, int nReelPos)
        {
            m_goSymbol = goSymbol;
            m_symbolType = symbolType;
            m_nReelPos = nReelPos;
        }
    }

    /// <summary>
    /// The outcome of the current spin and of the free-spin or respin session it belongs to.
    /// GameWin is the win of one base spin, or of a whole session.
    /// </summary>
    public class GameResult
    {
        public float GameWin;
        public float SpinWin;
        public float FreeSpinTotalWins;
        public float FreeSpinAccumWins;
        public float m_fNonLineBonusWin;
        public double m_fJackPotBonusWin;
        public float m_fWinMultiple = 1f;

        public int FreeSpinCount;
        public int FreeSpinTotalCount;
        public int FreeSpinAccumCount;
        public int NewFreeSpinCount;
        public int ReSpinCount;
        public int ReSpinTotalCount;
        public int m_nArabLevelGemNum;

        public bool m_bBonusStartFlag;
        public bool m_bLevel3X3_2BonusFlag;
        public bool m_bMardigrasWheelSpin;
        public bool m_bRespinCompletedFlag;
        public bool m_bRespinResetFlag;

        public enumJackpotTYPE m_enumJackpotType = enumJackpotTYPE.enumJackpotType_NULL;
        public WheelBonusItem m_coinWheel;
        public WheelBonusItem m_freeSpinWheel;
        public WheelBonusItem m_multipleWheel;

        public List<WinItem> Wins = new List<WinItem>();
        public Dictionary<int, WinItemNoPayLine> m_NoPayLineWinItems = new Dictionary<int, WinItemNoPayLine>();

        public List<TestWinItem> TestSymbols = new List<TestWinItem>();
        public List<TestWinItem> TestLines = new List<TestWinItem>();
        public List<TestWinItem> m_TestJackPotBonusItems = new List<TestWinItem>();
        public Dictionary<int, TestWinItemNoPayLine> m_TestNoPayLineWinItems = new Dictionary<int, TestWinItemNoPayLine>();
        public TestWinItem m_TestNonLineWinItem = new TestWinItem(0);
        // Losing-streak histogram of the simulation; a streak of n adds to buckets 0..n-1.
        public int[] m_TestWin0Nums = new int[30];

        /// <summary>
        /// Clears what one spin produced; GameWin, the session counts and the multiplier stay.
        /// </summary>
        public void ResetSpin()
        {
            SpinWin = 0;
            NewFreeSpinCount = 0;
            m_fNonLineBonusWin = 0;
            m_fJackPotBonusWin = 0;
            m_enumJackpotType = enumJackpotTYPE.enumJackpotType_NULL;
            Wins.Clear();
            m_NoPayLineWinItems.Clear();
        }

        /// <summary>
        /// Clears the spin and its session; the simulation counters stay. Every caller passes true.
        /// </summary>
        public void ResetGame(bool bResetAll)
        {
            ResetSpin();
            GameWin = 0;
            FreeSpinTotalWins = 0;
            FreeSpinAccumWins = 0;
            m_fWinMultiple = 1f;
            FreeSpinCount = 0;
            FreeSpinTotalCount = 0;
            FreeSpinAccumCount = 0;
            ReSpinCount = 0;
            ReSpinTotalCount = 0;
            m_nArabLevelGemNum = 0;
            m_bBonusStartFlag = false;
            m_bLevel3X3_2BonusFlag = false;
            m_bMardigrasWheelSpin = false;
            m_bRespinCompletedFlag = false;
            m_bRespinResetFlag = false;
            m_coinWheel = null;
            m_freeSpinWheel = null;
            m_multipleWheel = null;
        }

        /// <summary>
        /// Called as each spin starts. Closes a free-spin or respin session whose spins are all
        /// played and returns true then; outside a session GameWin starts again from 0, but a
        /// simulation's result (with test counters) adds it up over the run.
        /// </summary>
        public bool Spin()
        {
            bool bSessionEnd = false;
            if (FreeSpinTotalCount > 0 && FreeSpinCount >= FreeSpinTotalCount)
            {
                FreeSpinCount = 0;
                FreeSpinTotalCount = 0;
                FreeSpinTotalWins = 0;
                m_fWinMultiple = 1f;
                bSessionEnd = true;
            }
            if (ReSpinTotalCount > 0 && ReSpinCount >= ReSpinTotalCount)
            {
                ReSpinCount = 0;
                ReSpinTotalCount = 0;
                bSessionEnd = true;
            }
            if (!InFreeSpin() && !InReSpin() && TestSymbols.Count == 0)
            {
                GameWin = 0;
            }
            return bSessionEnd;
        }

        public bool HasFreeSpin()
        {
            return FreeSpinCount < FreeSpinTotalCount;
        }

        /// <summary>
        /// True from the first free spin until the next Spin after the last one; the spin that
        /// awards the session is not part of it.
        /// </summary>
        public bool InFreeSpin()
        {
            return FreeSpinTotalCount > 0 && FreeSpinCount > 0;
        }

        public bool HasReSpin()
        {
            return ReSpinCount < ReSpinTotalCount;
        }

        public bool InReSpin()
        {
            return ReSpinTotalCount > 0;
        }
    }
}
