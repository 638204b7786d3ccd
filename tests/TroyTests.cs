/*
 * Checks Troy's goddess on reel 1, its free spins with a sticky wild reel 1 and expanding wilds,
 * and the level's own simulation. Enter hands a fresh Host to FreshLevel.EnterAsNewPlayer.
 * DrawOnReel, from FreshLevel, sets a reel's draw as id and weight pairs before each spin, and
 * WaitForResult lets the spin settle. Column reads three rows of a reel from a flat deck laid out
 * as reel * 3 + row.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using DalnoTo;
using Player;
using static FreshLevel;

public class TroyTests
{
    // symbol ids of Assets/Themes/Troy/LevelInfo.json
    const int HORSE = 0, LAUREL = 6, SCATTER = 7, GODDESS = 8, GODDESS_1 = 9, GODDESS_2 = 10, GODDESS_3 = 11;
    const int NORMAL_WILD = 12, NORMAL_WILD_1 = 13, NORMAL_WILD_2 = 14, NORMAL_WILD_3 = 15;
    const int GODDESS_SEED = 2, FREE_SEED = 1;

    static Host Enter(int nSeed)
    {
        return FreshLevel.EnterAsNewPlayer(new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "TroyTests")), "Troy", nSeed);
    }

    static List<int> Column(List<int> listDeck, int nReel)
    {
        // Reel 2, for example, is deck indices 6 to 8.
        return listDeck.GetRange(3 * nReel, 3);
    }

    [Fact]
    public void GoddessOnReelOneMovesToTheMiddleAndOpensExpandingWilds()
    {
        Host host = Enter(GODDESS_SEED);
        SlotsGame game = SlotsGame.instance;
        // One goddess against two horses on reel 1, so the goddess can land in any row.
        DrawOnReel(0, GODDESS, 1, HORSE, 2);
        for (int i = 1; i < 5; i++)
        {
            DrawOnReel(i, LAUREL, 3, NORMAL_WILD, 1);
        }
        host.Click("ButtonSpin");
        // The landed deck is copied before the goddess and wilds rewrite Deck, so each reel can be
        // compared with what first landed.
        List<int> listLanded = new List<int>(game.Deck);
        // The goddess landed in the top or bottom row, so it has to move to reach the middle.
        Assert.True(listLanded[0] == GODDESS || listLanded[2] == GODDESS);
        WaitForResult(host);

        // the goddess fills reel 1 from the middle row, each reel with a wild becomes all wild
        Assert.Equal(new List<int> { GODDESS_2, GODDESS_1, GODDESS_3 }, Column(game.Deck, 0));
        Assert.StartsWith("Goddess_1", game.Reels[0].Symbols[1].name);
        int nWildReels = 0;
        for (int i = 1; i < 5; i++)
        {
            if (Column(listLanded, i).Contains(NORMAL_WILD))
            {
                nWildReels++;
                Assert.Equal(new List<int> { NORMAL_WILD_2, NORMAL_WILD_1, NORMAL_WILD_3 }, Column(game.Deck, i));
                Assert.Equal(NORMAL_WILD_1, game.Reels[i].m_curSymbolIds[1]);
            }
            else
            {
                // Reels that landed no wild stay exactly as they landed.
                Assert.Equal(Column(listLanded, i), Column(game.Deck, i));
            }
        }
        Assert.True(nWildReels > 0);
        Assert.True(game.gameResult.GameWin > 0);
    }

    [Fact]
    public void FreeSpinsKeepReelOneWildAndExpandEveryWild()
    {
        Host host = Enter(FREE_SEED);
        SlotsGame game = SlotsGame.instance;
        // scatters, and no line win: horses and laurels on alternate reels
        for (int i = 0; i < 5; i++)
        {
            // Alternate horse and laurel fillers keep any line from paying beside the scatters.
            DrawOnReel(i, SCATTER, 1, i % 2 == 0 ? HORSE : LAUREL, 1);
        }
        host.Click("ButtonSpin");
        WaitForResult(host);
        int nScatters = game.GetResultSymbolCount(game.Deck, SymbolType.Scatter);
        // Three, four or five scatters give 7, 15 or 25 spins; nScatters - 3 picks the entry, so
        // four scatters expect 15.
        Assert.Equal(new[] { 7, 15, 25 }[nScatters - 3], game.gameResult.NewFreeSpinCount);

        host.Wait(10f);
        host.Click("ButtonStart");
        host.Wait(2f);
        // The list is held by reference, so the check after the next spin sees its state then.
        List<StickySymbol> listSticky = game.Reels[0].m_listStickySymbol;
        Assert.Equal(3, listSticky.Count);
        Assert.All(listSticky, sticky => Assert.Equal(SymbolType.Wild, sticky.m_symbolType));

        for (int i = 1; i < 5; i++)
        {
            // Scatters can be drawn here, yet the settled free-spin deck must hold none.
            DrawOnReel(i, SCATTER, 1, LAUREL, 1, NORMAL_WILD, 2);
        }
        WaitForResult(host);
        Assert.True(game.gameResult.InFreeSpin());
        Assert.Equal(0, game.GetResultSymbolCount(game.Deck, SymbolType.Scatter));
        int nWildReels = 0;
        for (int i = 1; i < 5; i++)
        {
            if (Column(game.Deck, i).Contains(NORMAL_WILD_1))
            {
                nWildReels++;
                Assert.Equal(new List<int> { NORMAL_WILD_2, NORMAL_WILD_1, NORMAL_WILD_3 }, Column(game.Deck, i));
            }
        }
        Assert.True(nWildReels > 0);
        // Reel 1 still holds its three sticky wilds after a free spin.
        Assert.Equal(3, listSticky.Count);
    }

    [Fact]
    public void TheLevelsOwnSimulationRuns()
    {
        Enter(1);
        SlotsGame game = SlotsGame.instance;
        StringWriter swLog = new StringWriter();
        TextWriter twOut = System.Console.Out;
        System.Console.SetOut(swLog);
        try
        {
            game.m_SimulationCount = 7000;
            game.Simulation();
        }
        finally
        {
            System.Console.SetOut(twOut);
        }
        string strLog = swLog.ToString();
        Assert.Contains("-----NoFreeSpin WildFeatureNum-----", strLog);
        // The rate is read with a regex after the "returnRate-----: " marker.
        Match match = Regex.Match(strLog, "Simulation returnRate-----: ([0-9.]+)");
        Assert.True(match.Success);
        Assert.InRange(float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), 0.4f, 2.5f);
    }
}
