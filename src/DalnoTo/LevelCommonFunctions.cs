/*
 * Level-specific slot rules, driven by the current level type on the SlotsGame singleton. A deck
 * is a flat List<int> of symbol ids stored reel by reel, so reel r, row j is at RowCount * r + j,
 * and every deck routine here indexes it that way and edits it in place through ref. One group of
 * methods checks or rewrites a generated deck: the zero-win test and forcing, scatter placement
 * and de-duplication, jackpot caps, wild expansion and multi-cell symbol chains. A second group
 * runs as each reel stops and decides on longer spins, scatter sounds, pulse effects and Spine
 * animations. A third works out free-spin counts and jackpot bonuses, and resets the stored
 * jackpot pools when it does.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
public class LevelCommonFunctions
{
    /// <summary>
    /// Deck keys (RowCount * reel + row) of the cells that checkOceanPixieWildSymbolInResult turned
    /// wild outside simulation. Methods in this class only append to the list and never clear it.
    /// </summary>
    public static List<int> m_listChangeToWildAniSymbols = new List<int>();
    public static List<int> m_listChangeWildToX2AniSymbols = new List<int>();
    public static List<int> m_listChangeWildToX3AniSymbols = new List<int>();

    /// <summary>
    /// Returns a z coordinate for a symbol cell from its reel and row, used to order cells in
    /// depth. nFact = rows * (reels - nReelID) + nRowIndex, and the result is -1000 + 10 * nFact.
    /// Example: 3 visible rows plus 2 added rows gives 5, and with 5 reels, reel 1, row 2: nFact =
    /// 5 * 4 + 2 = 22 and z = -780. With bFlag the result is -100 - 10 * 22 = -320 instead.
    /// </summary>
    public static float getSymbolOrderZ(int nReelID, int nRowIndex, bool bFlag = false)
    {
        SlotsGame game = SlotsGame.instance;

        SlotsReel reel = game.Reels[nReelID];
        // Counts the extra symbols kept beyond the visible rows, so those rows also get their own
        // z slots.
        int nRowCount = reel.m_nReelRow + reel.m_nAddSymbolNums;
        int nReelCount = SlotsGame.instance.Reels.Count;
        // Reels further right get a smaller first term and each row adds 1, so each cell has a
        // distinct factor while nRowIndex stays below nRowCount.
        int nFact = nRowCount * (nReelCount - nReelID) + nRowIndex;
        float fZordinate = -1000 + 10 * nFact;
        if (bFlag)
        {
            // The sign of the step is reversed here, so cell order in z is the reverse of the
            // default branch and values stay above -100 minus the step.
            fZordinate = -100 - 10 * nFact;
        }
        return fZordinate;
    }

    /// <summary>
    /// Asks the level's own helper whether the given reel may start from a fresh deck. Only the
    /// levels listed below have such a helper; any other level gets true.
    /// </summary>
    public static bool isReelCanStartDeck(int nReelID)
    {
        SlotsGame game = SlotsGame.instance;
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon)
        {
            bool bFlag = TigerDragonFunc.isReelCanStartDeck(nReelID);
            return bFlag;
        }
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat)
        {
            bool bFlag = RedHatFunc.isReelCanStartDeck(nReelID);
            return bFlag;
        }
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice)
        {
            bool bFlag = AliceFunc.isReelCanStartDeck(nReelID);
            return bFlag;
        }
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras)
        {
            bool bFlag = MardigrasFunc.isReelCanStartDeck(nReelID);
            return bFlag;
        }
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish)
        {
            bool bFlag = IrishFunc.isReelCanStartDeck(nReelID);
            return bFlag;
        }
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch)
        {
            bool bFlag = WitchFunc.isReelCanStartDeck(nReelID);
            return bFlag;
        }
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie)
        {
            bool bFlag = PixieFunc.isReelCanStartDeck(nReelID);
            return bFlag;
        }
        bool bTigerDragonTestVideoFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragonTestVideo;
        if (bTigerDragonTestVideoFlag)
        {
            bool bFlag = TigerDragonTestVideoFunc.isReelCanStartDeck(nReelID);
            return bFlag;
        }

        return true;
    }

    /// <summary>
    /// Returns true when no pay line on the deck gives a non-zero reward. For each line it counts
    /// the left-to-right run of matching symbols, picks the symbol whose table pays, and looks up
    /// m_fRewards[count - 1]. It returns false as soon as one line pays.
    /// </summary>
    private static bool IsWin0Deck_payLines(ref List<int> Deck)
    {
        bool bZeusFlag = (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus);
        bool bPixieFlag = (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie);
        bool bIrishFlag = (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish);
        bool bMardigrasFlag = (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras);
        // Marks the two levels where mixed members of an "any" kind can form a three-symbol win
        // that is paid at a fixed amount.
        bool bAnyFlag = bIrishFlag || bMardigrasFlag;

        // One buffer holds the symbol id on each reel for the current line and is overwritten for
        // every line.
        int[] symbols = new int[SlotsGame.instance.Reels.Count];

        for (int nLine = 0; nLine < SlotsGame.instance.Lines.Count; nLine++)
        {
            Line line = SlotsGame.instance.GetLine(nLine);
            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                // line.Slots[i] is the row this line passes through on reel i, so the cell key is
                // RowCount * i + that row.
                symbols[i] = Deck[SlotsGame.instance.RowCount * i + line.Slots[i]];
            }

            bool bHasAnyFlag = false;
            int nEndR = 0;
            int nCount = 0;

            // Until a non-wild symbol is found, the run has no base symbol; nSamekindSymbolIdx
            // stays -1 if the whole run is wild.
            bool bHassamkindSymbolFlag = false;
            int nSamekindSymbolIdx = -1;


            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                bool bSymbolNormalOrSameKindFlag = SlotsGame.instance.GetSymbol(symbols[i]).IsNormalSymbol();
                // Before a base is chosen, wilds extend the run freely. The first non-wild becomes
                // the base, but a non-normal symbol that comes after leading wilds ends the run
                // instead. Example: [W, A, A, B, A] with A normal counts W = 1, then A = 2 (A
                // becomes the base), A = 3, and B stops the run, so nCount is 3.
                if (bHassamkindSymbolFlag == false)
                {
                    if (!SlotsGame.instance.GetSymbol(symbols[i]).IsWild())
                    {
                        if (!bSymbolNormalOrSameKindFlag && nCount > 0)
                        {
                            break;
                        }
                        nSamekindSymbolIdx = symbols[i];
                        bHassamkindSymbolFlag = true;
                    }
                    // Double-type symbols add one more to the count, so a single cell can count as
                    // two matches.
                    nCount++;
                    SymbolType symbolType = SlotsGame.instance.GetSymbol(symbols[i]).type;
                    if (symbolType == SymbolType.NormalDouble)
                    {
                        nCount++;
                    }
                    if (symbolType == SymbolType.WildDouble)
                    {
                        nCount++;
                    }
                    nEndR = i;
                }
                else
                {
                    // Once a base exists, a wild extends the run only if the base is a normal
                    // symbol. For example, a leading scatter is not extended by wilds.
                    Symbol sbSameKind = SlotsGame.instance.GetSymbol(nSamekindSymbolIdx);
                    bSymbolNormalOrSameKindFlag = sbSameKind.IsNormalSymbol();


                    bool bSameFlag = false;
                    bSameFlag = SlotsGame.instance.isSamekindSymbol(nSamekindSymbolIdx, symbols[i]);
                    // && binds tighter than ||, so this reads as "same kind, or (wild and base
                    // normal)".
                    if (bSameFlag || SlotsGame.instance.GetSymbol(symbols[i]).IsWild() && bSymbolNormalOrSameKindFlag)
                    {
                        nCount++;
                        SymbolType symbolType = SlotsGame.instance.GetSymbol(symbols[i]).type;
                        if (symbolType == SymbolType.NormalDouble)
                        {
                            nCount++;
                        }
                        if (symbolType == SymbolType.WildDouble)
                        {
                            nCount++;
                        }
                        // Counts as an "any" match only when the symbol is of the same kind as the
                        // base but has a different id, for example two members of one kind tag.
                        if (bAnyFlag && bSameFlag && nSamekindSymbolIdx != symbols[i])
                        {
                            bHasAnyFlag = true;
                        }
                        nEndR = i;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            bool bIrishGem4Flag = false;
            // For Irish, a line with fewer than three in a run is counted again: every wild or
            // Irish4Leaf on the line adds one, wherever it sits. That count is kept only if at
            // least one Irish4Leaf is present, and the 4-leaf then becomes the symbol that pays.
            if (bIrishFlag && nCount < 3)
            {
                nCount = 0;
                for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
                {
                    SymbolType symbolType = SlotsGame.instance.GetSymbol(symbols[i]).type;
                    if (symbolType == SymbolType.Wild || symbolType == SymbolType.Irish4Leaf)
                    {
                        nCount++;
                    }
                    if (symbolType == SymbolType.Irish4Leaf)
                    {
                        bIrishGem4Flag = true;
                        nSamekindSymbolIdx = SlotsGame.instance.GetSymbolIdxByType(symbolType);
                    }
                }
                if (bIrishGem4Flag == false)
                {
                    nCount = 0;
                }
            }
            // A line with no run at all cannot pay and is skipped.
            if (nCount < 1)
            {
                continue;
            }

            int nNextWinSymbolID = -1;
            Symbol rewardSymbol = null;
            float fReward = 0f;
            // The run is all wild. Its reward comes from the Wild table, from BigA3A_1 on
            // Mardigras or from BigA4A_1 on Zeus, at index nCount - 1.
            if (nSamekindSymbolIdx == -1)
            {
                SymbolType type = SymbolType.Wild;
                if (bMardigrasFlag)
                {
                    type = SymbolType.BigA3A_1;
                }
                if (bZeusFlag)
                {
                    type = SymbolType.BigA4A_1;
                }
                rewardSymbol = SlotsGame.instance.GetSymbolByType(type);
                fReward = rewardSymbol.m_fRewards[nCount - 1];
                nSamekindSymbolIdx = SlotsGame.instance.GetSymbolIdxByType(type);
            }
            else
            {
                rewardSymbol = SlotsGame.instance.GetSymbol(nSamekindSymbolIdx);
                // On Pixie, a type value at or above 1001, 2001, 3001 or 4001 is paid from
                // Big4A_1, Big4B_1, Big4C_1 or Big4D_1 in turn. For example, a type of 2005 pays
                // from Big4B_1.
                if (bPixieFlag)
                {
                    int type = (int)rewardSymbol.type;
                    SymbolType symbolType = rewardSymbol.type;
                    if (type >= 4001)
                    {
                        symbolType = SymbolType.Big4D_1;
                    }
                    else if (type >= 3001)
                    {
                        symbolType = SymbolType.Big4C_1;
                    }
                    else if (type >= 2001)
                    {
                        symbolType = SymbolType.Big4B_1;
                    }
                    else if (type >= 1001)
                    {
                        symbolType = SymbolType.Big4A_1;
                    }
                    else
                    {
                    }
                    if (symbolType != rewardSymbol.type)
                    {
                        nSamekindSymbolIdx = SlotsGame.instance.GetSymbolIdxByType(symbolType);
                        rewardSymbol = SlotsGame.instance.GetSymbolByType(symbolType);
                    }
                }
                // An "any" run of exactly three pays a fixed amount chosen by the base's kind tag
                // instead of its table. AnyBar pays 2 on Irish and 5 on Mardigras, and on other
                // levels it logs and pays 0.
                if (bHasAnyFlag && nCount == 3)
                {
                    string resultTag = rewardSymbol.m_strKindTag;
                    if (resultTag == "AnyBar")
                    {
                        if (bIrishFlag)
                        {
                            fReward = 2f;
                        }
                        else if (bMardigrasFlag)
                        {
                            fReward = 5f;
                        }
                        else
                        {
                            Debug.Log("---error!!---");
                            fReward = 0f;
                        }
                    }
                    if (resultTag == "Any7")
                    {
                        fReward = 50f;
                    }
                    if (resultTag == "MARDIGRAS")
                    {
                        fReward = 100f;
                    }
                }
                else if ((int)rewardSymbol.type == 0 || rewardSymbol.type == SymbolType.NormalDouble || (int)rewardSymbol.type > 100)
                {
                    // Only a base whose type value is 0, NormalDouble or above 100 reads its table
                    // here. An Irish 4-leaf run reads its table in the next branch, and every
                    // other base leaves fReward at 0.
                    fReward = rewardSymbol.m_fRewards[nCount - 1];
                }
                else if (bIrishGem4Flag)
                {
                    fReward = rewardSymbol.m_fRewards[nCount - 1];
                }
                else
                {
                }
            }

            // The reward is cut to an int before the test, so a reward between 0 and 1 counts as
            // no win.
            if ((int)fReward != 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Pay-ways form of the zero-win test. Each of the first nTotalReels rows of reel 0 is used in
    /// turn as a starting symbol. The method counts how many reels in a row from reel 1 show at
    /// least one symbol of the same kind, and returns false when that length pays from the start
    /// symbol's table.
    /// </summary>
    private static bool IsWin0Deck_payWays(ref List<int> Deck)
    {
        // The number of reel-0 rows that are checked: 3, or 4 on WildAfrica.
        int nTotalReels = 3;
        if ((SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_LittleAnimals)
            || (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean))
        {
            nTotalReels = 3;
        }
        if (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica)
        {
            nTotalReels = 4;
        }

        int startReel = 0;
        for (int r = 0; r < nTotalReels; r++)
        {
            // startReel is 0, so the key is just r, which is row r of reel 0.
            int nSymbolID = Deck[SlotsGame.instance.RowCount * startReel + r];
            int nDup2xNums = 0;
            int nDup3xNums = 0;
            // Entry i - 1 counts the matches on reel i. Their product, nCounts, is the number of
            // ways, but only the length of the run decides the result here.
            int[] nRKindsOfSymbols = new int[SlotsGame.instance.Reels.Count - 1];
            System.Array.Clear(nRKindsOfSymbols, 0, nRKindsOfSymbols.Length);

            for (int i = 1; i < SlotsGame.instance.Reels.Count; i++)
            {
                int nReelRow = SlotsGame.instance.Reels[i].m_nReelRow;
                // Only the visible rows (m_nReelRow) of each reel are scanned, not the full
                // RowCount.
                for (int j = 0; j < nReelRow; j++)
                {
                    int nNewSymbolID = Deck[SlotsGame.instance.RowCount * i + j];
                    bool bFlag = SlotsGame.instance.isSamekindSymbol(nSymbolID, nNewSymbolID);
                    if (bFlag)
                    {
                        nRKindsOfSymbols[i - 1] = nRKindsOfSymbols[i - 1] + 1;
                        bool bWildFlag = SlotsGame.instance.GetSymbol(nNewSymbolID).IsWild();
                        if (bWildFlag)
                        {
                            if (SlotsGame.instance.GetSymbol(nNewSymbolID).type == SymbolType.Wild2X)
                            {
                                nDup2xNums++;
                            }
                            if (SlotsGame.instance.GetSymbol(nNewSymbolID).type == SymbolType.Wild3X)
                            {
                                nDup3xNums++;
                            }
                        }
                    }
                }
            }
            int nCounts = 1;
            int nNextWinReelCount = 1;
            // The run stops at the first reel with no match. nNextWinReelCount is the number of
            // reels covered, reel 0 included. Example: match counts [2, 1, 0, 3] give a length of
            // 3 and read m_fRewards[2], even though reel 4 matches.
            for (int i = 0; i < nRKindsOfSymbols.Length; i++)
            {
                if (nRKindsOfSymbols[i] == 0)
                {
                    break;
                }
                nCounts *= nRKindsOfSymbols[i];
                nNextWinReelCount = i + 2;
            }

            Symbol nNextWinSymbol = SlotsGame.instance.GetSymbol(nSymbolID);
            float fRewards = nNextWinSymbol.m_fRewards[nNextWinReelCount - 1];

            // A run of one reel, reel 0 on its own, never counts as a win here.
            if (nNextWinReelCount > 1 && fRewards > 0f)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true when the deck pays nothing. Test-video levels and Irish always return false, as
    /// does Witch during a respin or free spin. Pay-ways levels, as listed by isPayWaysLevel, use
    /// the ways check; all other levels use the line check.
    /// </summary>
    public static bool IsWin0Deck(ref List<int> Deck)
    {
        if (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_FarmTestVideo)
        {
            return false;
        }

        if (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragonTestVideo)
        {
            return false;
        }
        if (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish)
        {
            return false;
        }

        if (SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch)
        {
            bool bReSpinningFlag = SlotsGame.instance.gameResult.InReSpin();
            bool bFreeSpinFlag = SlotsGame.instance.gameResult.InFreeSpin();
            if (bReSpinningFlag || bFreeSpinFlag)
            {
                return false;
            }
        }

        // The choice of checker must match how the level pays, or a paying deck could be reported
        // as zero-win.
        bool bPayways = isPayWaysLevel(SlotsGame.instance.m_enumLevelType);
        bool bFlag = false;
        if (bPayways)
        {
            bFlag = IsWin0Deck_payWays(ref Deck);
        }
        else
        {
            bFlag = IsWin0Deck_payLines(ref Deck);
        }

        return bFlag;
    }

    /// <summary>
    /// Forces a win into a deck: it writes one symbol id into the same row of the first few reels.
    /// Mardigras is handed to MardigrasFunc.ModifyDeck0 instead. Levels not named in the switch
    /// write symbol id 0.
    /// </summary>
    public static void modifyWin0Deck(ref List<int> Deck)
    {
        int nEqualSymbolID = 0;
        enumLEVELTYPE enumLevelType = SlotsGame.instance.m_enumLevelType;
        // UnityEngine.Random.Range with int arguments leaves out the upper bound, so Range(6, 10)
        // yields 6 to 9 and Range(0, 10) yields 0 to 9.
        switch (enumLevelType)
        {
        case enumLEVELTYPE.enumLevelType_GodOfWealth:
            nEqualSymbolID = 7;
            break;
        case enumLEVELTYPE.enumLevelType_Farm:
            nEqualSymbolID = 8;
            break;
        case enumLEVELTYPE.enumLevelType_Pharaoh:
            nEqualSymbolID = 7;
            break;
        case enumLEVELTYPE.enumLevelType_Zeus:
            nEqualSymbolID = 4;
            break;
        case enumLEVELTYPE.enumLevelType_LittleAnimals:
            nEqualSymbolID = 7;
            break;
        case enumLEVELTYPE.enumLevelType_Arab:
            nEqualSymbolID = 5;
            break;
        case enumLEVELTYPE.enumLevelType_WildAfrica:
            nEqualSymbolID = 8;
            break;
        case enumLEVELTYPE.enumLevelType_Pixie:
            nEqualSymbolID = 0;
            break;
        case enumLEVELTYPE.enumLevelType_India:
            nEqualSymbolID = 13;
            break;
        case enumLEVELTYPE.enumLevelType_Ocean:
            nEqualSymbolID = 4;
            break;
        case enumLEVELTYPE.enumLevelType_3X3_Irish:
            nEqualSymbolID = 0;
            break;
        case enumLEVELTYPE.enumLevelType_3X3_Mardigras:
            break;
        case enumLEVELTYPE.enumLevelType_LuckyVegas:
            nEqualSymbolID = UnityEngine.Random.Range(6, 10);
            break;
        case enumLEVELTYPE.enumLevelType_RedHat:
            nEqualSymbolID = UnityEngine.Random.Range(0, 10);
            break;
        case enumLEVELTYPE.enumLevelType_ThreePigs:
            nEqualSymbolID = UnityEngine.Random.Range(3, 10);
            break;
        case enumLEVELTYPE.enumLevelType_Alice:
            nEqualSymbolID = UnityEngine.Random.Range(2, 7);
            break;
        case enumLEVELTYPE.enumLevelType_Troy:
            nEqualSymbolID = UnityEngine.Random.Range(3, 7);
            break;
        default:
            break;
        }

        // Mardigras returns here, so the generic row write below never runs for it.
        if (enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras)
        {
            MardigrasFunc.ModifyDeck0(ref Deck);
            return;
        }

        int nRow = SlotsGame.instance.RowCount;
        int nReel = SlotsGame.instance.Reels.Count;

        // Three reels by default. Farm uses two reels and a random id from 0 to 3, chosen after
        // the switch and replacing the Farm value set above.
        int nCount = 3;
        if (enumLevelType == enumLEVELTYPE.enumLevelType_Farm)
        {
            nCount = 2;
            nEqualSymbolID = UnityEngine.Random.Range(0, 4);
        }
        for (int i = 0; i < nCount; i++)
        {
            // The row written is the last row index, or the one above it on LittleAnimals and
            // TigerDragon.
            int nIndex = nRow - 1;
            if (enumLevelType == enumLEVELTYPE.enumLevelType_LittleAnimals || enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon)
            {
                nIndex = nRow - 2;
            }
            // Example: RowCount 3 and three reels give keys 2, 5 and 8.
            int nKey = nRow * i + nIndex;
            Deck[nKey] = nEqualSymbolID;
        }
    }

    /// <summary>
    /// On Farm and GodOfWealth only, makes sure at least three of the even-numbered reels (0, 2, 4,
    /// ...) show a scatter. A reel that already has one is counted, and a reel without one gets a
    /// scatter written in.
    /// </summary>
    public static void modifyScatterDeck(ref List<int> Deck)
    {
        enumLEVELTYPE enumLevelType = SlotsGame.instance.m_enumLevelType;
        bool bFarmWinFlag = enumLevelType == enumLEVELTYPE.enumLevelType_Farm;
        bool bWOWFlag = enumLevelType == enumLEVELTYPE.enumLevelType_GodOfWealth;
        if (!(bFarmWinFlag || bWOWFlag))
        {
            return;
        }
        Debug.Log("-------modifyScatterDeck--------");

        int nScatterNums = 0;
        // Odd reels are never checked or changed.
        for (int i = 0; i < SlotsGame.instance.Reels.Count; i = i + 2)
        {
            bool bFindFlag = false;
            for (int j = 0; j < SlotsGame.instance.RowCount; j++)
            {
                int nKey = SlotsGame.instance.RowCount * i + j;
                int nIndex = Deck[nKey];
                SymbolType symbolType = SlotsGame.instance.GetSymbol(nIndex).type;
                if (symbolType == SymbolType.Scatter)
                {
                    nScatterNums++;
                    bFindFlag = true;
                    break;
                }
            }
            if (!bFindFlag)
            {
                // A scatter is placed at the row equal to the number of scatters so far. Example
                // with RowCount 3: reel 0 has none, so key 0 gets one (count 1); reel 2 already
                // has one (count 2); reel 4 has none, so key 4 * 3 + 2 = 14 gets one (count 3).
                int nKey = SlotsGame.instance.RowCount * i + nScatterNums;
                Deck[nKey] = SlotsGame.instance.GetSymbolIdxByType(SymbolType.Scatter);
                nScatterNums++;
            }
            // The loop stops at three, so any reels after that keep their deck.
            if (nScatterNums >= 3)
            {
                break;
            }
        }
    }

    /// <summary>
    /// On Pharaoh and Irish only, limits how many jackpot symbols a deck may hold, based on the
    /// number unlocked at the current total bet. Any extra ones are overwritten with symbol id 0.
    /// </summary>
    public static void checkJackPotElem(ref List<int> Deck, bool bSimulation)
    {
        bool bIrishFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish;
        bool bPharaohFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pharaoh;
        if (!bIrishFlag && !bPharaohFlag)
        {
            return;
        }

        int nUnlockJackPotNum = 0;
        int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
        // Simulation uses a fixed total bet of 10000000 instead of the player's bet.
        if (bSimulation)
        {
            nTotalBet = 10000000;
        }
        nUnlockJackPotNum = OldLevelCommonFunc.getJackpotUnlockNumByTotalBet((int)SlotsGame.instance.m_enumLevelType, nTotalBet);

        int nJackpotCountGem = 0;
        int nJackpotCountMedal = 0;
        // Cells are scanned reel by reel and row by row, so when the deck has too many, the ones
        // kept are the earliest in that order.
        for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
        {
            for (int j = 0; j < SlotsGame.instance.RowCount; j++)
            {
                int nkey = SlotsGame.instance.RowCount * i + j;
                int nIndex = Deck[nkey];
                SymbolType symbolType = SlotsGame.instance.GetSymbol(nIndex).type;
                string strKindTag = SlotsGame.instance.GetSymbol(nIndex).m_strKindTag;
                if (symbolType == SymbolType.JackpotSymbols && bPharaohFlag)
                {
                    nJackpotCountGem++;
                    // Pharaoh allows the unlock count plus 2 JackpotSymbols. Example: an unlock
                    // count of 1 keeps three and overwrites the fourth and any after it. The
                    // decrement holds the counter at the cap.
                    if (nJackpotCountGem > nUnlockJackPotNum + 2)
                    {
                        nJackpotCountGem--;
                        Deck[nkey] = 0;
                        Debug.Log("-----nUnlockJackPotNum----result[nkey] = 0------");
                    }
                }
                if (strKindTag == "GEM" && bIrishFlag)
                {
                    nJackpotCountMedal++;
                    // Irish counts cells by the "GEM" kind tag and allows the unlock count plus 3.
                    if (nJackpotCountMedal > nUnlockJackPotNum + 3)
                    {
                        nJackpotCountMedal--;
                        Deck[nkey] = 0;
                        Debug.Log("-----nUnlockJackPotNum----result[nkey] = 0------");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps at most one scatter per reel among the visible rows. The first scatter found from the
    /// top stays, and each later one is replaced by a symbol drawn from that reel's choice[i] whose
    /// type value is 0.
    /// </summary>
    public static void CheckDeckOneScatterInReel(ref List<int> result)
    {
        SlotsGame game = SlotsGame.instance;
        for (int i = 0; i < game.Reels.Count; i++)
        {
            bool bHasSctterFlag = false;
            int nReelRow = game.Reels[i].m_nReelRow;
            for (int j = 0; j < nReelRow; j++)
            {
                int nIndex = -1;
                int nDeckKey = game.RowCount * i + j;
                int nSymbol = result[nDeckKey];
                SymbolType symbolType = game.GetSymbol(nSymbol).type;
                if (symbolType != SymbolType.Scatter)
                {
                    continue;
                }
                if (bHasSctterFlag)
                {
                    // Draws an index below ValueTotal and maps it through choice[i].Choice again
                    // and again until the symbol drawn has a type value of 0. How many tries this
                    // takes depends on that reel's choice table.
                    while ((int)symbolType != 0)
                    {
                        nIndex = UnityEngine.Random.Range(0, game.choice[i].ValueTotal);
                        nSymbol = game.choice[i].Choice(nIndex);
                        symbolType = game.GetSymbol(nSymbol).type;
                    }
                    result[nDeckKey] = nSymbol;
                }
                else
                {
                    bHasSctterFlag = true;
                }
            }
        }
    }

    /// <summary>
    /// Lists the levels where a reel should hold only one scatter, the rule that
    /// CheckDeckOneScatterInReel enforces.
    /// </summary>
    public static bool isOnlyOneScatterInReel(enumLEVELTYPE enumLevelType)
    {
        bool bFlag = false;
        switch (enumLevelType)
        {
        case enumLEVELTYPE.enumLevelType_GodOfWealth:
        case enumLEVELTYPE.enumLevelType_Farm:
        case enumLEVELTYPE.enumLevelType_Pharaoh:
        case enumLEVELTYPE.enumLevelType_Pixie:
        case enumLEVELTYPE.enumLevelType_India:
        case enumLEVELTYPE.enumLevelType_Ocean:
        case enumLEVELTYPE.enumLevelType_Witch:
        case enumLEVELTYPE.enumLevelType_TigerDragon:
        case enumLEVELTYPE.enumLevelType_LuckyVegas:
        case enumLEVELTYPE.enumLevelType_ThreePigs:
        case enumLEVELTYPE.enumLevelType_Alice:
        case enumLEVELTYPE.enumLevelType_Troy:
            bFlag = true;
            break;
        default:
            break;
        }
        return bFlag;
    }

    /// <summary>
    /// Decides whether the remaining reels should spin longer to build tension, given the scatters
    /// and bonus symbols seen so far and the reels still spinning.
    /// </summary>
    public static bool isNeedSpinLonger(int nScatter, int nBonus, int nRestReels)
    {
        if (nScatter + nBonus == 0)
        {
            return false;
        }

        // Bonus symbols plus remaining reels reaching 3 triggers the longer spin on every level.
        if (nBonus + nRestReels >= 3)
        {
            return true;
        }

        int nScatterMoreReelCount = 0;
        enumLEVELTYPE enumLevelType = SlotsGame.instance.m_enumLevelType;
        // Per-level threshold for scatters plus remaining reels. Levels not listed keep 0, so for
        // them the test below passes whenever it is reached.
        switch (enumLevelType)
        {
        case enumLEVELTYPE.enumLevelType_GodOfWealth:
            nScatterMoreReelCount = 2;
            break;
        case enumLEVELTYPE.enumLevelType_Farm:
            nScatterMoreReelCount = 2;
            break;
        case enumLEVELTYPE.enumLevelType_Pharaoh:
            nScatterMoreReelCount = 2;
            break;
        case enumLEVELTYPE.enumLevelType_Zeus:
            nScatterMoreReelCount = 1;
            break;
        case enumLEVELTYPE.enumLevelType_LittleAnimals:
            nScatterMoreReelCount = 4;
            break;
        case enumLEVELTYPE.enumLevelType_Arab:
            nScatterMoreReelCount = 8;
            break;
        case enumLEVELTYPE.enumLevelType_WildAfrica:
            nScatterMoreReelCount = 9;
            break;
        case enumLEVELTYPE.enumLevelType_Pixie:
            nScatterMoreReelCount = 2;
            break;
        case enumLEVELTYPE.enumLevelType_India:
            nScatterMoreReelCount = 2;
            break;
        case enumLEVELTYPE.enumLevelType_Ocean:
            nScatterMoreReelCount = 2;
            break;
        default:
            break;
        }

        // These levels never lengthen the spin for scatters, so their values in the switch above
        // are not used.
        if (enumLevelType == enumLEVELTYPE.enumLevelType_Arab || enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica
            || enumLevelType == enumLEVELTYPE.enumLevelType_LittleAnimals)
        {
            return false;
        }

        // Example on Pharaoh (threshold 2): one scatter with one reel left gives 1 + 1 >= 2, so
        // the answer is true.
        if (nScatter + nRestReels >= nScatterMoreReelCount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Decides whether nSymbols scatters counted up to and including reel nReelIndex form a landing
    /// worth the scatter effect. Each level has its own count and reel rule.
    /// </summary>
    private static bool isScatterUseful(int nSymbols, int nReelIndex)
    {
        bool bFlag = false;
        int nReelCount = SlotsGame.instance.Reels.Count;
        // Number of reels to the right of nReelIndex. Example: 5 reels at index 2 leaves 2.
        int nRestMaxScatter = nReelCount - (nReelIndex + 1);


        enumLEVELTYPE enumLevelType = SlotsGame.instance.m_enumLevelType;
        switch (enumLevelType)
        {
        case enumLEVELTYPE.enumLevelType_GodOfWealth:
        case enumLEVELTYPE.enumLevelType_Farm:
        case enumLEVELTYPE.enumLevelType_Pharaoh:
        case enumLEVELTYPE.enumLevelType_Pixie:
        case enumLEVELTYPE.enumLevelType_India:
        case enumLEVELTYPE.enumLevelType_Ocean:
        case enumLEVELTYPE.enumLevelType_Witch:
        case enumLEVELTYPE.enumLevelType_LuckyVegas:
        case enumLEVELTYPE.enumLevelType_Troy:
            if (nSymbols >= 2)
            {
                bFlag = true;
            }
            // In Farm free spins, a single scatter is already enough.
            if (enumLevelType == enumLEVELTYPE.enumLevelType_Farm
                && SlotsGame.instance.gameResult.InFreeSpin() && nSymbols >= 1)
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_TigerDragon:
            // TigerDragon needs exactly 2 scatters once reel index 3 is reached.
            if (nSymbols == 2 && nReelIndex == 3)
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_Zeus:
            // Zeus counts only when every reel so far has one. Example: 5 reels at index 2 with
            // nRestMaxScatter 2 needs nSymbols 3, so that 3 + 2 == 5.
            if (nSymbols >= 1 && nSymbols + nRestMaxScatter == nReelCount)
            {
                bFlag = true;
            }
            break;

        case enumLEVELTYPE.enumLevelType_Arab:
            // Arab needs 4, 8 or 12 scatters by reel 1, 2 or 3, which is four per reel with none
            // missing.
            if ((nSymbols == 4 && nReelIndex == 1) || (nSymbols == 8 && nReelIndex == 2) || (nSymbols == 12 && nReelIndex == 3))
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_LittleAnimals:
        case enumLEVELTYPE.enumLevelType_WildAfrica:
            if (nSymbols > 0)
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_ThreePigs:
            if (nSymbols == 2 && nReelIndex == 2)
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_Alice:
            // Alice needs 2 scatters at reel index 3, or 1 during free spins.
            bool bLastFlag = (nSymbols == 2 && nReelIndex == 3);
            bool bInFreeFlag = SlotsGame.instance.gameResult.InFreeSpin();
            if (bInFreeFlag)
            {
                bLastFlag = (nSymbols == 1 && nReelIndex == 3);
            }
            if (bLastFlag)
            {
                bFlag = true;
            }
            break;
        default:
            break;
        }
        return bFlag;
    }

    /// <summary>
    /// Decides whether a trigger can still be reached, given the scatter count at this reel and the
    /// reels still to stop. A true result lets the current reel's scatter pulse.
    /// </summary>
    private static bool isPossibleUseful(int nSymbols, int nReelIndex)
    {
        bool bFlag = false;
        int nReelCount = SlotsGame.instance.Reels.Count;
        int nRestMaxScatter = nReelCount - (nReelIndex + 1);

        enumLEVELTYPE enumLevelType = SlotsGame.instance.m_enumLevelType;
        switch (enumLevelType)
        {
        case enumLEVELTYPE.enumLevelType_GodOfWealth:
        case enumLEVELTYPE.enumLevelType_Farm:
        case enumLEVELTYPE.enumLevelType_Pharaoh:
        case enumLEVELTYPE.enumLevelType_Pixie:
        case enumLEVELTYPE.enumLevelType_India:
        case enumLEVELTYPE.enumLevelType_Ocean:
        case enumLEVELTYPE.enumLevelType_Witch:
        case enumLEVELTYPE.enumLevelType_LuckyVegas:
        case enumLEVELTYPE.enumLevelType_Troy:
            // Example: 5 reels at index 1 with 1 scatter gives 1 + 3 = 4 >= 3, so true. At index 3
            // with 1 scatter it gives 1 + 1 = 2, so false, except in Farm free spins where 2 is
            // enough.
            if (nSymbols + nRestMaxScatter >= 3)
            {
                bFlag = true;
            }
            if (enumLevelType == enumLEVELTYPE.enumLevelType_Farm
                && SlotsGame.instance.gameResult.InFreeSpin() && nSymbols + nRestMaxScatter >= 2)
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_TigerDragon:
            // TigerDragon accepts only the exact counts 1, 2 and 3 on reels 0, 2 and 4.
            bool bFirstFlag = (nSymbols == 1 && nReelIndex == 0);
            bool bSecondFlag = (nSymbols == 2 && nReelIndex == 2);
            bool bThirdFlag = (nSymbols == 3 && nReelIndex == 4);
            if (bFirstFlag || bSecondFlag || bThirdFlag)
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_Zeus:
            // Zeus also needs the count to equal the reel index.
            if (nSymbols + nRestMaxScatter >= 2 && (nSymbols == nReelIndex))
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_Arab:
            if ((nSymbols == 4 && nReelIndex == 1) || (nSymbols == 8 && nReelIndex == 2) || (nSymbols == 12 && nReelIndex == 3))
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_LittleAnimals:
        case enumLEVELTYPE.enumLevelType_WildAfrica:
            if (nSymbols > 0)
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_ThreePigs:
            if (nSymbols == 2 && nReelIndex == 2)
            {
                bFlag = true;
            }
            break;
        case enumLEVELTYPE.enumLevelType_Alice:
            // Alice follows TigerDragon's pattern, and during free spins it also accepts 2
            // scatters at reel index 4.
            bool bFlag_1 = (nSymbols == 1 && nReelIndex == 0);
            bool bFlag_2 = (nSymbols == 2 && nReelIndex == 2);
            bool bFlag_3 = (nSymbols == 3 && nReelIndex == 4);
            bool bFlag_4 = false;
            bool bInFreeFlag = SlotsGame.instance.gameResult.InFreeSpin();
            if (bInFreeFlag)
            {
                bFlag_4 = (nSymbols == 2 && nReelIndex == 4);
            }
            if (bFlag_1 || bFlag_2 || bFlag_3 || bFlag_4)
            {
                bFlag = true;
            }
            break;
        default:
            break;
        }

        return bFlag;
    }

    /// <summary>
    /// Decides whether to play the scatter effect for a reel that just stopped. Several levels and
    /// cases are ruled out first; the rest go to the shared check in effect mode.
    /// </summary>
    public static bool isNeedPlayScatterEffectInReel(int nReelIndex)
    {
        // When the player stops the spin by hand, no scatter effect is played.
        if (SpinButton.instance.m_bUserStopSpin)
        {
            return false;
        }
        SlotsGame game = SlotsGame.instance;
        enumLEVELTYPE enumLevelType = game.m_enumLevelType;
        if (enumLevelType == enumLEVELTYPE.enumLevelType_Witch)
        {
            if (game.gameResult.InReSpin())
            {
                return false;
            }
        }
        if (enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon)
        {
            // On TigerDragon, reels 0 and 2 never play the effect, and on Alice only reel index 3
            // can.
            if (nReelIndex == 0 || nReelIndex == 2)
            {
                return false;
            }
        }
        if (enumLevelType == enumLEVELTYPE.enumLevelType_Alice)
        {
            if (nReelIndex != 3)
            {
                return false;
            }
        }
        if (enumLevelType == enumLEVELTYPE.enumLevelType_LittleAnimals || enumLevelType == enumLEVELTYPE.enumLevelType_Arab
            || enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica || enumLevelType == enumLEVELTYPE.enumLevelType_RedHat)
        {
            return false;
        }
        // On GodOfWealth and LuckyVegas during free spins, the second-to-last reel is left out.
        if (enumLevelType == enumLEVELTYPE.enumLevelType_GodOfWealth || enumLevelType == enumLEVELTYPE.enumLevelType_LuckyVegas)
        {
            if (game.gameResult.InFreeSpin() && nReelIndex == game.Reels.Count - 2)
            {
                return false;
            }
        }

        bool bFlag = isNeedPlayScatterSoundAndEffect(nReelIndex, true);
        return bFlag;
    }

    /// <summary>
    /// Decides whether to play the scatter sound for a reel that just stopped. It uses the shared
    /// check in sound mode, which returns the isPossibleUseful result for the first scatter on the
    /// reel.
    /// </summary>
    public static bool isNeedPlayScatterSound(int nReelIndex)
    {
        bool bWitchLevelFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
        if (bWitchLevelFlag && SlotsGame.instance.gameResult.InReSpin())
        {
            return false;
        }
        bool bRedHatLevelFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat;
        if (bRedHatLevelFlag)
        {
            return false;
        }

        bool bFlag = isNeedPlayScatterSoundAndEffect(nReelIndex, false);
        return bFlag;
    }

    /// <summary>
    /// Counts scatters on the reels that have stopped. It reads each reel's m_curSymbolIds, not the
    /// deck, so the counts show what is on screen. Sound mode returns whether the first scatter on
    /// this reel can still lead to a trigger, and may pulse it. Effect mode returns whether the
    /// total is a useful landing.
    /// </summary>
    private static bool isNeedPlayScatterSoundAndEffect(int nReelIndex, bool bEffectFlag)
    {
        int nReelCount = SlotsGame.instance.Reels.Count;
        bool bZeusFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus;
        int nRowCount = SlotsGame.instance.RowCount;
        int nSymbolCount = 0;
        bool bFlag = false;

        // Only the reels before nReelIndex are counted here; the current reel is handled after the
        // loop.
        for (int r = 0; r < nReelIndex; r++)
        {
            if (bZeusFlag)
            {
                // On Zeus only the first row of each reel is read, and counting stops at the first
                // reel whose first row is not BigA4A_1.
                int nSymbol = SlotsGame.instance.Reels[r].m_curSymbolIds[0];
                SymbolType symbolType = SlotsGame.instance.GetSymbol(nSymbol).type;
                if (symbolType == SymbolType.BigA4A_1)
                {
                    nSymbolCount++;
                }
                else
                {
                    break;
                }
            }
            else
            {
                for (int j = 0; j < SlotsGame.instance.Reels[r].m_nReelRow; j++)
                {
                    int nSymbol = SlotsGame.instance.Reels[r].m_curSymbolIds[j];
                    SymbolType symbolType = SlotsGame.instance.GetSymbol(nSymbol).type;
                    if (symbolType == SymbolType.Scatter)
                    {
                        int nKeyIdx = 0;
                        // A scatter on a sticky position is not counted, since it was carried over
                        // from an earlier spin.
                        bool bFlag_1 = SlotsGame.instance.Reels[r].isStickyPos(j, out nKeyIdx);
                        if (!bFlag_1)
                        {
                            nSymbolCount++;
                        }
                    }
                }
            }
        }

        if (bZeusFlag)
        {
            // On Zeus the earlier reels must all match. Example: at index 2, both reels 0 and 1
            // must show BigA4A_1, or the method returns false.
            if (nSymbolCount != nReelIndex)
            {
                return false;
            }

            int nSymbol = SlotsGame.instance.Reels[nReelIndex].m_curSymbolIds[0];
            SymbolType symbolType = SlotsGame.instance.GetSymbol(nSymbol).type;
            if (symbolType == SymbolType.BigA4A_1)
            {
                nSymbolCount++;
                bFlag = true;
            }
        }
        else
        {
            // On the current reel, only the first scatter from the top is handled; the break below
            // skips any others.
            for (int j = 0; j < SlotsGame.instance.Reels[nReelIndex].m_nReelRow; j++)
            {
                int nSymbol = SlotsGame.instance.Reels[nReelIndex].m_curSymbolIds[j];
                SymbolType symbolType = SlotsGame.instance.GetSymbol(nSymbol).type;
                if (symbolType == SymbolType.Scatter)
                {
                    int nKeyIdx = 0;
                    bool bFlag_1 = SlotsGame.instance.Reels[nReelIndex].isStickyPos(j, out nKeyIdx);
                    if (!bFlag_1)
                    {
                        nSymbolCount++;
                    }

                    // The count passed here includes this scatter unless it is sticky.
                    bool bFlag2 = isPossibleUseful(nSymbolCount, nReelIndex);
                    if (bFlag2)
                    {
                        bool bLittleAnimalsFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_LittleAnimals;
                        bool bArabFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab;
                        bool bWildAfricaFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica;
                        // The scatter object on this reel is pulsed to 1.2x scale over 0.15 s and
                        // then back to 1x over another 0.15 s. This happens on every level except
                        // these three.
                        if (!bLittleAnimalsFlag && !bArabFlag && !bWildAfricaFlag)
                        {
                            GameObject goScatter = SlotsGame.instance.Reels[nReelIndex].Symbols[j];
                            LeanTween.scale(goScatter, new Vector3(1.2f, 1.2f, 1.0f), 0.15f).setOnComplete(() =>
                            {
                                LeanTween.scale(goScatter, new Vector3(1.0f, 1.0f, 1.0f), 0.15f);
                            });
                        }
                    }
                    bFlag = bFlag2;
                    break;
                }
            }
        }

        // Sound mode ends here. On non-Zeus levels the result is false when this reel has no
        // scatter.
        if (!bEffectFlag)
        {
            return bFlag;
        }

        // In effect mode, the result depends on isScatterUseful for the total count, even when the
        // current reel shows no scatter itself.
        if (nSymbolCount == 0)
        {
            return false;
        }

        bool bUserfulFlag = isScatterUseful(nSymbolCount, nReelIndex);
        // Even a useful TigerDragon landing plays the effect only on reel index 3.
        if (bUserfulFlag && SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon)
        {
            if (nReelIndex == 3)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return bUserfulFlag;
    }

    /// <summary>
    /// Returns the jackpot amount won this spin on Pharaoh, Irish and Witch, and 0 on other levels.
    /// Each paying case adds total bet times the level's multiplier to the pool that has built up.
    /// It then sets both that pool and the stored copy kept through OldLevelCommonFunc back to 0.
    /// </summary>
    public static double getJackPotBonus(GameResult gameResult, bool bSimulationFlag)
    {
        double nJackPotBonus = 0d;

        bool bPharaohMegaFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pharaoh;
        bool bIrishFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish;
        bool bWitchFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
        if (!(bPharaohMegaFlag || bIrishFlag || bWitchFlag))
        {
            return nJackPotBonus;
        }

        switch (gameResult.m_enumJackpotType)
        {
        case enumJackpotTYPE.enumJackpotType_NULL:
            break;
        case enumJackpotTYPE.enumJackpotType_WitchGrand:
        {
            // The pool must be read into the result before it is reset below, or the payout loses
            // the pool.
            double nWitchTriggerBonus = SceneSlotGame.instance.m_nTotalBet * WitchLevelUI.GRAND_MULTI;
            nJackPotBonus = nWitchTriggerBonus + SceneSlotGame.instance.m_uiWitchLevel.m_fWitchGrandValue;
            SceneSlotGame.instance.m_uiWitchLevel.m_fWitchGrandValue = 0d;
            OldLevelCommonFunc.SetGrandValue(0d);
            Debug.Log("----JackpotType : WitchGrand----");
        }
            break;
        // The Pharaoh types only log here and leave the bonus at 0.
        case enumJackpotTYPE.enumJackpotType_MINI:
            Debug.Log("----JackpotType : PharaohMini----");
            break;
        case enumJackpotTYPE.enumJackpotType_MAJOR:
            Debug.Log("----JackpotType : PharaohMajor----");
            break;
        case enumJackpotTYPE.enumJackpotType_MEGA:
            Debug.Log("----JackpotType : PharaohMega----");
            break;
        case enumJackpotTYPE.enumJackpotType_IrishGem4:
        {
            // Example: a total bet of 100 and a multiplier of 50 add 5000 to whatever the Gem4
            // pool held.
            double nIrishGem4TriggerBonus = SceneSlotGame.instance.m_nTotalBet * IrishLevelUI.GEM4_MULTI;
            nJackPotBonus = nIrishGem4TriggerBonus + SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem4Value;
            SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem4Value = 0d;
            OldLevelCommonFunc.SetGem4Value(0d);
        }
            break;
        case enumJackpotTYPE.enumJackpotType_IrishGem5:
        {
            double nIrishGem4TriggerBonus = SceneSlotGame.instance.m_nTotalBet * IrishLevelUI.GEM5_MULTI;
            nJackPotBonus = nIrishGem4TriggerBonus + SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem5Value;
            SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem5Value = 0d;
            OldLevelCommonFunc.SetGem5Value(0d);
        }
            break;
        case enumJackpotTYPE.enumJackpotType_IrishGem6:
        {
            double nIrishGem4TriggerBonus = SceneSlotGame.instance.m_nTotalBet * IrishLevelUI.GEM6_MULTI;
            nJackPotBonus = nIrishGem4TriggerBonus + SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem6Value;
            SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem6Value = 0d;
            OldLevelCommonFunc.SetGem6Value(0d);
        }
            break;
        case enumJackpotTYPE.enumJackpotType_IrishGem7:
        {
            double nIrishGem4TriggerBonus = SceneSlotGame.instance.m_nTotalBet * IrishLevelUI.GEM7_MULTI;
            nJackPotBonus = nIrishGem4TriggerBonus + SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem7Value;
            SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem7Value = 0d;
            OldLevelCommonFunc.SetGem7Value(0d);
        }
            break;
        case enumJackpotTYPE.enumJackpotType_IrishGem8:
        {
            double nIrishGem4TriggerBonus = SceneSlotGame.instance.m_nTotalBet * IrishLevelUI.GEM8_MULTI;
            nJackPotBonus = nIrishGem4TriggerBonus + SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem8Value;
            // In simulation, Gem8 and Gem9 pay 0 but still reset their pools.
            if (bSimulationFlag)
            {
                nJackPotBonus = 0d;
            }
            SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem8Value = 0d;
            OldLevelCommonFunc.SetGem8Value(0d);
        }
            break;
        case enumJackpotTYPE.enumJackpotType_IrishGem9:
        {
            double nIrishGem4TriggerBonus = SceneSlotGame.instance.m_nTotalBet * IrishLevelUI.GEM9_MULTI;
            nJackPotBonus = nIrishGem4TriggerBonus + SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem9Value;
            if (bSimulationFlag)
            {
                nJackPotBonus = 0d;
            }
            SceneSlotGame.instance.m_uiIrishLevel.m_fIrishGem9Value = 0d;
            OldLevelCommonFunc.SetGem9Value(0d);
            Debug.Log("----enumJackpotType_IrishGem9----");
        }
            break;
        default:
            break;
        }

        return nJackPotBonus;
    }

    /// <summary>
    /// Returns the free spins granted for a scatter count. Counts below 2 grant none. RedHat, Arab
    /// and WildAfrica use fixed formulas, and other levels read the per-level table
    /// OldLevelCommonFunc.LEVELID_FREESPINCOUNTS.
    /// </summary>
    public static int getNewFreeSpinCount(int nScaterSymbolCount, GameResult result)
    {
        if (nScaterSymbolCount < 2)
        {
            return 0;
        }

        SlotsGame game = SlotsGame.instance;
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat)
        {
            // Example: 4 scatters give (4 - 3) * 5 = 5 spins and 5 give 10; 3 or fewer give 0.
            if (nScaterSymbolCount > 3)
            {
                int nFreeply = (nScaterSymbolCount - 3) * 5;
                return nFreeply;
            }
            return 0;
        }
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab)
        {
            // Arab grants 10 spins only for exactly 12.
            if (nScaterSymbolCount == 12)
            {
                return 10;
            }
            return 0;
        }
        if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica)
        {
            if (nScaterSymbolCount < 10)
            {
                return 0;
            }
            // Example: 10 gives 10 and 12 gives 20. Overrides apply at 19 (100) and at 20 or more
            // (250).
            int nFreeply = 5 * (nScaterSymbolCount - 10) + 10;
            if (nScaterSymbolCount == 19)
            {
                nFreeply = 100;
            }
            else if (nScaterSymbolCount >= 20)
            {
                nFreeply = 250;
            }
            return nFreeply;
        }

        int id = (int)game.m_enumLevelType;
        List<int> listFreesSpinCount = OldLevelCommonFunc.LEVELID_FREESPINCOUNTS[id];
        // Counts beyond the table are clamped to its last entry. Example: a 5-entry table and 7
        // scatters read index 4.
        if (nScaterSymbolCount > listFreesSpinCount.Count)
        {
            nScaterSymbolCount = listFreesSpinCount.Count;
        }
        bool bReSpinFlag = result.InFreeSpin();
        bool bZeusFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus;
        // Two scatters pay only during free spins or on Zeus. Three or more always read entry
        // count - 1.
        if (bReSpinFlag || nScaterSymbolCount >= 3 || bZeusFlag)
        {
            int nFreeply = listFreesSpinCount[nScaterSymbolCount - 1];
            return nFreeply;
        }
        return 0;
    }

    /// <summary>
    /// On Ocean (reel 2) and Pixie (reel 4), finds the first wild on that reel and returns true if
    /// there is one. On Ocean, every non-wild cell of that reel becomes the same wild. On Pixie,
    /// every symbol in the type range 1001 to 4004 on any reel is swapped for the symbol whose type
    /// value is 10000 higher. Keys that change are recorded for animation only outside simulation.
    /// </summary>
    public static bool checkOceanPixieWildSymbolInResult(ref List<int> deck, bool bFreeSpinFlag, bool bSimulationFlag)
    {
        bool bOceanFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean;
        bool bPixieFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie;
        if (bOceanFlag || bPixieFlag)
        {
            int reelIndex = 2;
            if (bPixieFlag)
            {
                reelIndex = 4;
            }
            bool bFocusSymbolFlag = false;
            int nFocusSymbolID = -1;
            // All RowCount rows are scanned, and the first wild found sets both the flag and its
            // id.
            for (int i = 0; i < SlotsGame.instance.RowCount; i++)
            {
                int nkey = SlotsGame.instance.RowCount * reelIndex + i;
                int nIndex = deck[nkey];
                bFocusSymbolFlag |= SlotsGame.instance.GetSymbol(nIndex).IsWild();
                if (bFocusSymbolFlag)
                {
                    nFocusSymbolID = nIndex;
                    break;
                }
            }
            if (bFocusSymbolFlag && bOceanFlag)
            {
                for (int i = 0; i < SlotsGame.instance.RowCount; i++)
                {
                    int nkey = SlotsGame.instance.RowCount * reelIndex + i;
                    int nIndex = deck[nkey];
                    bool bWildFlag = SlotsGame.instance.GetSymbol(nIndex).IsWild();
                    if (!bWildFlag)
                    {
                        // The wild's id is written into the deck.
                        deck[nkey] = nFocusSymbolID;
                        if (bSimulationFlag)
                        {
                            continue;
                        }
                        // The key is recorded after the deck write, so that later code can play
                        // the change on that cell.
                        m_listChangeToWildAniSymbols.Add(nkey);
                    }
                }
            }
            if (bFocusSymbolFlag && bPixieFlag)
            {
                int minType = 1001;
                int maxType = 4004;
                for (int j = 0; j < SlotsGame.instance.Reels.Count; j++)
                {
                    for (int i = 0; i < SlotsGame.instance.RowCount; i++)
                    {
                        int nkey = SlotsGame.instance.RowCount * j + i;
                        int nIndex = deck[nkey];
                        int nType = (int)SlotsGame.instance.GetSymbol(nIndex).type;
                        if (nType >= minType && nType <= maxType)
                        {
                            // Example: type 2003 becomes the symbol of type 12003, looked up by
                            // type.
                            SymbolType type = (SymbolType)(nType + 10000);
                            deck[nkey] = SlotsGame.instance.GetSymbolIdxByType(type);
                            if (bSimulationFlag)
                            {
                                continue;
                            }
                            m_listChangeToWildAniSymbols.Add(nkey);
                        }
                    }
                }
            }

            if (bFocusSymbolFlag)
            {
                return true;
            }
        }
        return false;
    }

    public static void checkBigSizeSymbolInResult(ref List<int> deck)
    {
        bool bIrishFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish;
        bool bMardigrasFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras;
    }

    /// <summary>
    /// On Pixie and Zeus, completes multi-cell symbols down each reel. When the cell above holds
    /// piece k of a big symbol, the cell below is set to the symbol whose type value is one higher.
    /// </summary>
    public static void checkBigSymbolIdxDeckResult(ref List<int> deck)
    {
        bool bMardigrasFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras;
        bool bPixieFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie;
        bool bZeusFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus;
        if (!bPixieFlag && !bZeusFlag)
        {
            return;
        }
        for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
        {
            // The deck is read after earlier writes, so a chain cascades. Example with RowCount 4
            // on Zeus: BigA4A_1 at row 0 sets row 1 to BigA4A_2, which sets row 2 to BigA4A_3,
            // which sets row 3 to the next type up.
            for (int j = 1; j < SlotsGame.instance.RowCount; j++)
            {
                int nIndex = deck[SlotsGame.instance.RowCount * i + j - 1];
                // An id outside the symbol list is logged before GetSymbol is called with it.
                if (nIndex < 0 || nIndex >= SlotsGame.instance.Symbols.Count)
                {
                    Debug.Log(nIndex.ToString());
                }
                SymbolType st = SlotsGame.instance.GetSymbol(nIndex).type;
                if (bMardigrasFlag)
                {
                    if (st == SymbolType.BigA3A_1 || st == SymbolType.BigA3A_2)
                    {
                        int type = (int)st + 1;
                        int nNextIndex = SlotsGame.instance.GetSymbolIdxByType((SymbolType)type);
                        deck[SlotsGame.instance.RowCount * i + j] = nNextIndex;
                    }
                }
                if (bZeusFlag)
                {
                    if (st == SymbolType.BigA4A_1 || st == SymbolType.BigA4A_2 || st == SymbolType.BigA4A_3)
                    {
                        int type = (int)st + 1;
                        int nNextIndex = SlotsGame.instance.GetSymbolIdxByType((SymbolType)type);
                        deck[SlotsGame.instance.RowCount * i + j] = nNextIndex;
                    }
                }
                if (bPixieFlag)
                {
                    bool bFlagA = st == SymbolType.Big4A_1 || st == SymbolType.Big4A_2 || st == SymbolType.Big4A_3;
                    bool bFlagB = st == SymbolType.Big4B_1 || st == SymbolType.Big4B_2 || st == SymbolType.Big4B_3;
                    bool bFlagC = st == SymbolType.Big4C_1 || st == SymbolType.Big4C_2 || st == SymbolType.Big4C_3;
                    bool bFlagD = st == SymbolType.Big4D_1 || st == SymbolType.Big4D_2 || st == SymbolType.Big4D_3;
                    if (bFlagA || bFlagB || bFlagC || bFlagD)
                    {
                        int type = (int)st + 1;
                        int nNextIndex = SlotsGame.instance.GetSymbolIdxByType((SymbolType)type);
                        deck[SlotsGame.instance.RowCount * i + j] = nNextIndex;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Troy reel 0 always checks row 1 and no other row. Elsewhere, if the sticky symbol found
    /// there has no SpineEffect, rows above are tried one by one by recursion until one has it.
    /// The search gives up once the row passes -5.
    /// </summary>
    public static bool checkStickySymbolSpineAni(int nReelIndex, int nRow, int nEffectKey)
    {
        bool bFlag = false;
        SlotsGame game = SlotsGame.instance;
        // On Troy reel 0, the row is fixed at 1 and the upward search in the loop below is turned
        // off.
        bool bFlag2 = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Troy && nReelIndex == 0;
        if (bFlag2)
        {
            nRow = 1;
        }
        int nKeyIdx = 0;
        // Returns false right away when the starting row is not sticky. nKeyIdx indexes
        // m_listStickySymbol for the match.
        bool bFlag_1 = game.Reels[nReelIndex].isStickyPos(nRow, out nKeyIdx);
        if (bFlag_1)
        {
            StickySymbol ss = game.Reels[nReelIndex].m_listStickySymbol[nKeyIdx];
            GameObject goSymbol = ss.m_goSymbol;
            SpineEffect se = goSymbol.GetComponent<SpineEffect>();
            if (se != null)
            {
                // The effect is registered under nEffectKey, so the caller picks the key, not the
                // row where the effect was found.
                game.AddSpineEffect(se, nEffectKey);
                return true;
            }
            else
            {
                while (!bFlag2)
                {

                    // Each recursive call may loop upward in the same way. A row that is not
                    // sticky makes the call return false, so this loop keeps stepping nRow down
                    // and trying again.
                    bFlag = checkStickySymbolSpineAni(nReelIndex, nRow - 1, nEffectKey);
                    nRow--;
                    if (bFlag)
                    {
                        return true;
                    }
                    else
                    {
                        if (nRow < -5)
                        {
                            return false;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Starts the animation for a big or multi-cell symbol at a reel cell. The animation is
    /// registered under the cell's deck key, RowCount * reel + row. Some wild tags use the object
    /// at row 1, and big-piece types search upward for the object with a SpineEffect.
    /// </summary>
    public static void checkBigSymbolSpineAni(int nReelIndex, int nRow)
    {
        SlotsGame game = SlotsGame.instance;
        SpineEffect spineFrames = null;

        int key = game.RowCount * nReelIndex + nRow;
        int nIndex = game.Reels[nReelIndex].m_curSymbolIds[nRow];
        Symbol symbol = game.GetSymbol(nIndex);
        int type = (int)symbol.type;
        // Types from 1002 to 4004 and from 11002 to 14004 count as big pieces here. Types 1001 and
        // 11001 fall outside both ranges.
        bool bFlag7 = type >= 1002;
        bool bFlag8 = type <= 4004;
        bool bFlag9 = type >= 11002;
        bool bFlag10 = type <= 14004;
        bool bWildAliceFlag = false;
        string strKeyTag = symbol.m_strKindTag;
        // Any tag containing "wildAlice" counts, except "wildAlice1".
        if (strKeyTag.Contains("wildAlice") && strKeyTag != "wildAlice1")
        {
            bWildAliceFlag = true;
        }
        bool bWildFlag = false;
        if (strKeyTag == "nvshenWild_2" || strKeyTag == "nvshenWild_3")
        {
            bWildFlag = true;
        }
        bool bNormalWildFlag = false;
        if (strKeyTag == "normalWild_2" || strKeyTag == "normalWild_3")
        {
            bNormalWildFlag = true;
        }
        if (bWildFlag)
        {
            // These wild tags always take the effect from the object at row 1 of the reel.
            spineFrames = game.Reels[nReelIndex].Symbols[1].GetComponent<SpineEffect>();
            if (spineFrames != null)
            {
                game.AddSpineEffect(spineFrames, key);
            }
        }
        else if (bNormalWildFlag)
        {
            MultiClipEffectObj _MultiClipEffectObj = game.Reels[nReelIndex].Symbols[1].GetComponent<MultiClipEffectObj>();
            // Dictionary.Add throws on a duplicate key, so the key check also keeps the clip from
            // starting twice for one cell.
            if (_MultiClipEffectObj != null && !game.m_mapMultiClipEffects.ContainsKey(key))
            {
                _MultiClipEffectObj.playMultiClipEffect(enumMultiClipEffectType.EnumClipEffectAniClip);
                game.m_mapMultiClipEffects.Add(key, _MultiClipEffectObj);
            }
        }
        else if ((bFlag7 && bFlag8) || (bFlag9 && bFlag10) || bWildAliceFlag)
        {
            // Walks up from the row above nRow and takes the first object with a SpineEffect. If
            // it passes row 0 first, it uses the first object in m_listOutSideSymbols whose name
            // contains "_1".
            int i = nRow;
            while (true)
            {
                i--;
                if (i < 0)
                {
                    for (int j = 0, nCount = game.Reels[nReelIndex].m_listOutSideSymbols.Count; j < nCount; j++)
                    {
                        string symbolName = game.Reels[nReelIndex].m_listOutSideSymbols[j].name;
                        spineFrames = game.Reels[nReelIndex].m_listOutSideSymbols[j].GetComponent<SpineEffect>();
                        if (spineFrames != null && symbolName.Contains("_1"))
                        {
                            game.AddSpineEffect(spineFrames, key);
                            break;
                        }
                    }
                    break;
                }

                spineFrames = game.Reels[nReelIndex].Symbols[i].GetComponent<SpineEffect>();
                if (spineFrames != null)
                {
                    game.AddSpineEffect(spineFrames, key);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Levels that pay by ways rather than by lines. IsWin0Deck uses this to choose its checker.
    /// </summary>
    public static bool isPayWaysLevel(enumLEVELTYPE enumLevelType)
    {
        bool bFlag = enumLevelType == enumLEVELTYPE.enumLevelType_Ocean || enumLevelType == enumLEVELTYPE.enumLevelType_LittleAnimals
            || enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica || enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon
            || enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragonTestVideo;
        return bFlag;
    }

    /// <summary>
    /// Levels that keep sticky symbols between spins.
    /// </summary>
    public static bool isHasStickySymbolLevel(enumLEVELTYPE enumLevelType)
    {
        bool bFlag = enumLevelType == enumLEVELTYPE.enumLevelType_Pixie || enumLevelType == enumLEVELTYPE.enumLevelType_Farm
            || enumLevelType == enumLEVELTYPE.enumLevelType_RedHat || enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon
            || enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
        return bFlag;
    }

    /// <summary>
    /// Levels whose reels use stacked symbols.
    /// </summary>
    public static bool isStackedLevel()
    {
        enumLEVELTYPE enumLevelType = SlotsGame.instance.m_enumLevelType;
        bool bFlag = enumLevelType == enumLEVELTYPE.enumLevelType_Arab || enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica
                     || enumLevelType == enumLEVELTYPE.enumLevelType_RedHat;
        return bFlag;
    }

    /// <summary>
    /// Asks the level's own helper whether a reel should stop. Only one level type can match, so at
    /// most one helper is called; levels without a helper get false.
    /// </summary>
    public static bool isStopReel(int nReelID)
    {
        SlotsGame game = SlotsGame.instance;
        bool bStopFlag = false;
        bool bGodOfWealthFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_GodOfWealth;
        if (bGodOfWealthFlag)
        {
            bStopFlag = GodOfWealthFunc.isStopReel(nReelID);
        }
        bool bWitchFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
        if (bWitchFlag)
        {
            bStopFlag = WitchFunc.isStopReel(nReelID);
        }
        bool bTigerDragonFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon;
        if (bTigerDragonFlag)
        {
            bStopFlag = TigerDragonFunc.isStopReel(nReelID);
        }
        bool bRedHatFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat;
        if (bRedHatFlag)
        {
            bStopFlag = RedHatFunc.isStopReel(nReelID);
        }
        bool bAliceFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice;
        if (bAliceFlag)
        {
            bStopFlag = AliceFunc.isStopReel(nReelID);
        }
        bool bTroyFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Troy;
        if (bTroyFlag)
        {
            bStopFlag = TroyFunc.isStopReel(nReelID);
        }
        bool bTigerDragonTestVideoFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragonTestVideo;
        if (bTigerDragonTestVideoFlag)
        {
            bStopFlag = TigerDragonTestVideoFunc.isStopReel(nReelID);
        }
        return bStopFlag;
    }

    /// <summary>
    /// Writes a new symbol into one cell, both in the game deck and in the reel's m_curSymbolIds.
    /// It then places a pooled object for that symbol on the reel at the cell position, and by
    /// default fades it in. Example: RowCount 3 and nkey 7 give reel 2, row 1.
    /// </summary>
    public static void replaceSymbol(int nkey, int nSymbolID, bool bAlphaFlag = true)
    {
        SlotsGame game = SlotsGame.instance;
        game.Deck[nkey] = nSymbolID;
        int reelIndex = nkey / game.RowCount;
        int nRow = nkey % game.RowCount;
        game.Reels[reelIndex].m_curSymbolIds[nRow] = nSymbolID;
        Symbol nextSymbol = game.GetSymbol(nSymbolID);
        GameObject symbol = SymbolObjectPool.Spawn(nextSymbol.prfab);
        symbol.transform.SetParent(game.Reels[reelIndex].transform);
        symbol.transform.localScale = Vector3.one;
        symbol.transform.localPosition = game.Reels[reelIndex].SymbolPos[nRow];
        // The new object takes the slot in Symbols, so later lookups by row find it.
        game.Reels[reelIndex].Symbols[nRow] = symbol;
        if (!bAlphaFlag)
        {
            return;
        }
        // The sprite starts fully transparent and its alpha is raised to 1 over 0.5 s. Color is a
        // struct, so the captured copy is changed and written back on each update.
        SpriteRenderer sr = symbol.GetComponentInChildren<SpriteRenderer>();
        if (sr != null)
        {
            Color color = sr.color;
            color.a = 0;
            sr.color = color;
            LeanTween.value(0f, 1f, 0.5f).setOnUpdate((float value) =>
            {
                color.a = value;
                sr.color = color;
            });
        }
        // Spine symbols get the same 0.5 s alpha tween on their skeleton.
        Spine.Unity.SkeletonAnimation sa = symbol.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
        if (sa != null)
        {
            Spine.Skeleton _Skeleton = sa.Skeleton;
            LeanTween.value(0f, 1f, 0.5f).setOnUpdate((float value) =>
            {
                _Skeleton.a = value;
            });
        }
    }
}
}
