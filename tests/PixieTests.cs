/*
 * Each test enters the Pixie theme as a new player with a fixed seed, then sets what each reel
 * draws with DrawOnReel, spins, waits for the result and checks the deck, the reels and the
 * screen. Everything is read through the shared SlotsGame.instance. Enter must therefore run
 * before the game is read, and DrawOnReel before each spin or free spin it shapes. Deck keys run
 * reel by reel, 4 rows each, so key k is reel k / 4, row k % 4.
 */
using System.Collections.Generic;
using System.IO;
using DalnoTo;
using Player;
using static FreshLevel;

public class PixieTests
{
    // symbol ids of Assets/Themes/Pixie/LevelInfo.json: the parts of Jack, Ning, Angel and Lamb
    // are 7-10, 11-14, 15-18, 19-22, their wild twins 23-38
    const int MUSHROOM = 0, FLOWER = 1, BERRY = 4, WILD = 5, SCATTER = 6, JACK_1 = 7, ANGEL_1 = 15;
    /// <summary>
    /// Both tests use seed 1.
    /// </summary>
    const int WILD_SEED = 1, FREE_SEED = 1;

    /// <summary>
    /// Saves go to a PixieTests folder under the temp path.
    /// </summary>
    static Host Enter(int nSeed)
    {
        return FreshLevel.EnterAsNewPlayer(new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "PixieTests")), "Pixie", nSeed);
    }

    static int TypeAt(List<int> listDeck, int nKey)
    {
        // Maps the symbol id at a deck key to its symbol type, as an int.
        return (int)SlotsGame.instance.GetSymbol(listDeck[nKey]).type;
    }

    [Fact]
    public void WildOnReelFiveTurnsEveryPixieIntoItsWildTwin()
    {
        Host host = Enter(WILD_SEED);
        SlotsGame game = SlotsGame.instance;
        for (int i = 0; i < 4; i++)
        {
            // Reels 0-3 are set up with Jack's first part and mushrooms, and reel 4 with a wild
            // and berries.
            DrawOnReel(i, JACK_1, 1, MUSHROOM, 2);
        }
        DrawOnReel(4, WILD, 1, BERRY, 2);
        host.Click("ButtonSpin");
        // The deck is copied right after the click because the result rewrites pixie cells in
        // game.Deck, and the copy keeps what landed.
        List<int> listLanded = new List<int>(game.Deck);
        WaitForResult(host);

        int nPixieCells = 0;
        for (int nKey = 0; nKey < 20; nKey++)
        {
            int nType = TypeAt(listLanded, nKey);
            if (nType < 1001 || nType > 1004)
            {
                continue;
            }
            // a pixie stands 4 high: each part but the top one has the next part above it
            nPixieCells++;
            // Row 3 has no cell above it, and 1004 is the top part. For example, type 1002 at key
            // 5 requires 1003 at key 6.
            if (nKey % 4 != 3 && nType != 1004)
            {
                Assert.Equal(nType + 1, TypeAt(listLanded, nKey + 1));
            }
            // After the result each pixie cell holds its type plus 10000, for example 1002 becomes
            // 11002.
            Assert.Equal(nType + 10000, TypeAt(game.Deck, nKey));
            Assert.Equal(game.Deck[nKey], game.Reels[nKey / 4].m_curSymbolIds[nKey % 4]);
            Assert.True(game.Reels[nKey / 4].Symbols[nKey % 4].transform.Find("WildMark").gameObject.activeSelf);
        }
        // Four cells is one whole pixie.
        Assert.True(nPixieCells >= 4);
        // Keys 16-19 are reel 4, where the wild was set.
        Assert.Contains(WILD, listLanded.GetRange(16, 4));
    }

    [Fact]
    public void FreeSpinsStartWithThePickedPixieThatStaysWild()
    {
        Host host = Enter(FREE_SEED);
        SlotsGame game = SlotsGame.instance;
        // scatters, and no line win: mushrooms and flowers on alternate reels
        for (int i = 0; i < 5; i++)
        {
            // Each reel draws one scatter, so five scatters give the six free spins checked below.
            DrawOnReel(i, SCATTER, 1, i % 2 == 0 ? MUSHROOM : FLOWER, 1);
        }
        host.Click("ButtonSpin");
        WaitForResult(host);
        Assert.Equal(6, game.gameResult.NewFreeSpinCount);
        // The wait gives the pick popup time to open.
        host.Wait(8f);
        Assert.Contains("popups: FreeSpinWildSel", host.Screen());

        host.Click("ButtonAngel");
        // The click both records the pick and closes the popup.
        Assert.Equal(SymbolType.Big4C_1, FreeSpinWildSel.m_sCurSelWildSymType);
        Assert.DoesNotContain("FreeSpinWildSel", host.Screen());
        for (int i = 0; i < 5; i++)
        {
            DrawOnReel(i, ANGEL_1, 1, JACK_1, 1, MUSHROOM, 2);
        }
        WaitForResult(host);
        Assert.True(game.gameResult.InFreeSpin());
        List<StickySymbol> listSticky = new List<StickySymbol>();
        foreach (SlotsReel reel in game.Reels)
        {
            listSticky.AddRange(reel.m_listStickySymbol);
        }
        Assert.NotEmpty(listSticky);
        // Each sticky symbol left by the picked angel must have a type in 13001-13004.
        Assert.All(listSticky, sticky => Assert.InRange((int)sticky.m_symbolType, 13001, 13004));

        // the next free spin lands no pixie: the angel's wild parts are still there
        for (int i = 0; i < 5; i++)
        {
            DrawOnReel(i, MUSHROOM, 1);
        }
        WaitForResult(host);
        int nSticky = 0;
        foreach (SlotsReel reel in game.Reels)
        {
            nSticky += reel.m_listStickySymbol.Count;
        }
        // The sticky count stays the same through a free spin with no pixie.
        Assert.Equal(listSticky.Count, nSticky);
        // FreeSpinCount reads 2 once two free spins have been played.
        Assert.Equal(2, game.gameResult.FreeSpinCount);
    }
}
