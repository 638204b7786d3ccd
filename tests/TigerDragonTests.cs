/*
 * Checks TigerDragon's ways pay with wild multipliers, its doors, the tiger-and-dragon respin, the
 * free spins and the level's own simulation. Enter builds a Host with a save directory for each
 * seed, resets the player's coins, the rate-us counters and this theme's saved data through the
 * Lua environment, then enters the theme with the seed. Tests either call the game's win check
 * directly on a built deck or rig game.choice, the weighted draw of each reel, before clicking
 * spin and waiting. Cells are read as reel * 4 + row, the layout Column also assumes.
 */
using System.Collections.Generic;
using System.IO;
using DalnoTo;
using Player;

public class TigerDragonTests
{
    // symbol ids of Assets/Themes/TigerDragon/LevelInfo.json
    const int NINE = 0, A = 7, COIN = 8, DRUM = 9, LANTERN = 10, PEARL = 4, WILD2X = 12, WILD3X = 13, DOOR = 14;
    const int TIGER_1 = 15, DRAGON_1 = 18;
    const int FREE_SEED = 17;

    static Host Enter(int nSeed)
    {
        // A save directory per seed keeps runs with different seeds apart.
        Host host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "TigerDragonTests" + nSeed));
        // a new player on a theme never played (the 140 tier, no saved spins) with coins and no rate-us pop-up due
        BootBehaviour.luaEnv.DoString("DBHandler.m_fCoin = math.max(DBHandler.m_fCoin, 1000000) Util.m_nRatePopBigWinNum = 5 Util.m_nBigWinCount = 0 "
            + "LevelDataHandler.m_nTotalSpinNum = 0 LevelDataHandler.m_mapThemeData['TigerDragon'] = nil");
        host.EnterTheme("TigerDragon", nSeed);
        host.Wait(0.1f);
        return host;
    }

    static List<int> Column(SlotsGame game, int nReel)
    {
        // The first four rows of the reel's current symbol ids.
        return new List<int>(game.Reels[nReel].m_curSymbolIds).GetRange(0, 4);
    }

    [Fact]
    public void WaysPayFromReelTwoTimesTheWildMultipliers()
    {
        Enter(1);
        SlotsGame game = SlotsGame.instance;
        // reel by reel, row 0 first: one Lantern way over five reels through a 2X and a 3X wild
        List<int> deck = new List<int> { LANTERN, A, A, A, LANTERN, NINE, NINE, NINE, WILD2X, COIN, COIN, COIN,
            WILD3X, DRUM, DRUM, DRUM, LANTERN, PEARL, PEARL, PEARL };
        // The deck goes straight to the win check, so no spin or animation is involved.
        GameResult result = game.CheckSpinWinNoPayLine(deck, new GameResult(), true);

        // Five Lanterns pay 110 per 100 of total bet, times 2 and 3 for the wilds: at a bet of
        // 1000 that is 1100 * 6 = 6600.
        float fExpected = 110 * SceneSlotGame.instance.m_nTotalBet / 100f * 2 * 3;
        Assert.Equal(fExpected, result.SpinWin, 2);
        Assert.Single(result.m_NoPayLineWinItems);
        // The single win item is keyed by the Lantern id and counts five reels.
        Assert.Equal(5, result.m_NoPayLineWinItems[LANTERN].nHit);
    }

    [Fact]
    public void DoorsOpenIntoOneSymbol()
    {
        Host host = Enter(19);
        SlotsGame game = SlotsGame.instance;
        host.Click("ButtonSpin");
        List<int> listDoors = new List<int>();
        // Deck already holds the landed result right after the click, so the door cells are
        // recorded before they open.
        for (int i = 0; i < game.Deck.Count; i++)
        {
            if (game.Deck[i] == DOOR)
            {
                listDoors.Add(i);
            }
        }
        Assert.True(listDoors.Count >= 2);

        host.Wait(5f);
        int nSymbol = game.Deck[listDoors[0]];
        // After five seconds the first door shows an id from 0 to 10, and every other door must
        // show the same id.
        Assert.InRange(nSymbol, 0, 10);
        foreach (int nKey in listDoors)
        {
            Assert.Equal(nSymbol, game.Deck[nKey]);
            // nKey / 4 is the reel and nKey % 4 the row: index 9 is reel 2, row 1.
            Assert.Equal(nSymbol, game.Reels[nKey / 4].m_curSymbolIds[nKey % 4]);
        }
    }

    [Fact]
    public void TigerAndDragonGiveARespinWithBothReelsFrozen()
    {
        Host host = Enter(1);
        SlotsGame game = SlotsGame.instance;
        // reel 1 draws only tigers, reel 5 only dragons, reel 3 doors and nines
        game.choice[0].Clear();
        game.choice[0].Add(TIGER_1, 1);
        game.choice[4].Clear();
        game.choice[4].Add(DRAGON_1, 1);
        game.choice[2].Clear();
        game.choice[2].Add(DOOR, 1);
        game.choice[2].Add(NINE, 1);
        host.Click("ButtonSpin");
        host.Wait(4f);
        Assert.Equal(1, game.gameResult.ReSpinTotalCount);
        // Reel 1 lands tiger parts 15, 16, 17 down rows 0 to 2, reel 5 dragon parts 18, 19, 20.
        Assert.Equal(new List<int> { TIGER_1, TIGER_1 + 1, TIGER_1 + 2 }, Column(game, 0).GetRange(0, 3));
        Assert.Equal(new List<int> { DRAGON_1, DRAGON_1 + 1, DRAGON_1 + 2 }, Column(game, 4).GetRange(0, 3));
        List<int> listReel0 = Column(game, 0);
        List<int> listReel4 = Column(game, 4);
        List<int> listStickyKeys = new List<int>();
        foreach (StickySymbol sticky in game.Reels[2].m_listStickySymbol)
        {
            // Adding 8, reel 3's offset of 2 * 4, turns each held row into its Deck index.
            listStickyKeys.Add(8 + sticky.m_nReelPos);
        }
        Assert.NotEmpty(listStickyKeys);
        // The balance is read after the first spin, so any cost of the respin would show below.
        double fCoins = OldLevelCommonFunc.getCoin();

        // the respin starts by itself after its splash, costs nothing and opens the held doors
        host.Wait(8f);
        Assert.Equal(0, game.gameResult.ReSpinTotalCount);
        // Both frozen reels keep exactly the columns they showed before the respin.
        Assert.Equal(listReel0, Column(game, 0));
        Assert.Equal(listReel4, Column(game, 4));
        Assert.Empty(game.Reels[2].m_listStickySymbol);
        foreach (int nKey in listStickyKeys)
        {
            Assert.InRange(game.Deck[nKey], 0, 10);
        }
        // At least the balance from before the respin: it took no stake.
        Assert.True(OldLevelCommonFunc.getCoin() >= fCoins);
    }

    [Fact]
    public void ARevealWithNothingPendingOnAReelChecksTheWin()
    {
        Host host = Enter(1);
        // the left wild fills its reel, the right reel still holds -100, the value after every reveal
        TigerDragonLevelUI.m_nRespinLeftMoveValue = 0;
        TigerDragonLevelUI.m_nRespinRightMoveValue = -100;
        SceneSlotGame.instance.m_uiTigerDragonLevel.PlayReel0Reel4AniAndCheckWin();
        host.Wait(0.6f);
        // A cleared m_bAnimationTime after 0.6 seconds is taken as the sign that the win check
        // ran.
        Assert.False(SlotsGame.instance.m_bAnimationTime);
    }

    [Fact]
    public void ThreeScattersGiveEightFreeSpins()
    {
        Host host = Enter(FREE_SEED);
        SlotsGame game = SlotsGame.instance;
        host.Click("ButtonSpin");
        host.Wait(13f);
        // With this seed the spin lands three scatters, worth 8 free spins.
        Assert.Equal(8, game.gameResult.FreeSpinTotalCount);
        Assert.Contains("FreeSpinsBegin", host.Screen());

        host.Click("FreeSpinsBegin/ButtonStart");
        host.Wait(6f);
        Assert.True(game.gameResult.FreeSpinCount >= 1);
    }

    [Fact]
    public void SimulationRunsTheLevelsOwnWithRespins()
    {
        Enter(1);
        SlotsGame game = SlotsGame.instance;
        game.m_SimulationCount = 3000;
        game.Simulation();
        // only TigerDragon's own simulation tallies its respin wins here
        Assert.True(game.resultTest.m_TestNonLineWinItem.Hit > 0);
        Assert.True(game.resultTest.FreeSpinAccumCount > 0);
        // Each trigger adds 8 free spins, so the accumulated count must be a multiple of 8.
        Assert.Equal(0, game.resultTest.FreeSpinAccumCount % 8);
    }
}
