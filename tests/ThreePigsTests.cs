/*
 * Checks ThreePigs' pig meter and jackpot pool, the free-spin picks, the retrigger, reloading from
 * the saves and the level's simulation. Enter goes through FreshLevel.Enter with a callback that
 * replaces the static ThreePigsData, so no meter or pool carries over from another test. Only,
 * imported from FreshLevel, sets what a reel lands on before a spin is clicked. The tests then
 * advance time with Wait and read gameResult, ThreePigsFunc's static data and the Screen() text
 * dump.
 */
using System.IO;
using System.Linq;
using DalnoTo;
using Player;
using UnityEngine;
using static FreshLevel;

public class ThreePigsTests
{
    // symbol ids of Assets/Themes/ThreePigs/LevelInfo.json
    const int WILD = 0, STRAW = 1, WOOD = 2, BRICK = 3, A = 6, SCATTER = 12;

    static readonly string s_strSaves = Path.Combine(Path.GetTempPath(), "ThreePigsTests");

    static Host Enter(int nSeed, int nSimulationCount = 0)
    {
        return FreshLevel.Enter("ThreePigs", nSeed, nSimulationCount, () => ThreePigsFunc.m_ThreePigsData = new ThreePigsData());
    }

    // one scatter a reel on reels 2-4; the other cells A, K and Q, so that they pay no line
    static void ForceScatters()
    {
        for (int i = 1; i <= 3; i++)
        {
            // A + i - 1 gives ids 6, 7 and 8 on reels 2 to 4, a different filler on each reel so
            // that no line forms beside the scatters.
            Only(i, SCATTER, A + i - 1);
        }
    }

    [Fact]
    public void TheTwentiethPigCollectPaysTheJackpot()
    {
        Host host = Enter(1);
        // With 19 on the meter, the straw, wood and brick landed on reels 1 to 3 bring it to the
        // twentieth collect.
        ThreePigsFunc.m_ThreePigsData.nCollectedNum = 19;
        ThreePigsFunc.m_ThreePigsData.fJackpotValue = 5000;
        Only(0, STRAW);
        Only(1, WOOD);
        Only(2, BRICK);
        double fCoins = OldLevelCommonFunc.getCoin();
        int nBet = SceneSlotGame.instance.m_nTotalBet;

        host.Click("ButtonSpin");
        host.Wait(6f);
        GameResult result = SlotsGame.instance.gameResult;
        // The win is the 5000 pool plus 0.08 of the bet: at a bet of 1000 that is 5080, checked to
        // 3 decimals.
        Assert.Equal(5000 + nBet * 0.08, result.m_fJackPotBonusWin, 3);
        Assert.Equal(0, ThreePigsFunc.m_ThreePigsData.fJackpotValue);
        Assert.Contains("JackpotEnd", host.Screen());
        host.Click("JackpotEnd/ButtonCollect");
        host.Wait(2f);
        // After collecting, the balance is the start minus this spin's stake plus its whole game
        // win.
        Assert.Equal(fCoins - nBet + result.GameWin, OldLevelCommonFunc.getCoin(), 0);
        // Both the meter and the pool are back to zero on the screen.
        Assert.Contains("TextPigMeter=0/20 | TextJackpot=0", host.Screen());
    }

    [Fact]
    public void TheFivePickMakesAllThreePigsWild()
    {
        Host host = Enter(2);
        ForceScatters();
        host.Click("ButtonSpin");
        host.Wait(10f);
        Assert.Contains("popups: FreeSpinsBegin", host.Screen());

        for (int i = 1; i < 5; i++)
        {
            // i % 3 + STRAW cycles reels 2 to 5 through wood, brick, straw and wood (i = 1 gives
            // 2, 2 gives 3, 3 gives 1, 4 gives 2).
            Only(i, i % 3 + STRAW);
        }
        host.Click("ButtonPick5");
        host.Wait(6f);
        GameResult result = SlotsGame.instance.gameResult;
        Assert.Equal(5, result.FreeSpinTotalCount);
        // The five-spin pick is stored as free-spin type 2.
        Assert.Equal(2, ThreePigsFunc.m_ThreePigsData.nFreeSpinType);
        Assert.Equal(1, result.FreeSpinCount);
        // every pig of reels 2-5 turned into the wild before the win check
        for (int i = 3; i < 15; i++)
        {
            Assert.Equal(WILD, SlotsGame.instance.Deck[i]);
        }
    }

    [Fact]
    public void ARetriggerKeepsThePickAndShowsFreeSpinsAgain()
    {
        // the free spins thin the scatters: with this seed all three stay on the first free spin
        Host host = Enter(36);
        ForceScatters();
        host.Click("ButtonSpin");
        host.Wait(10f);
        host.Click("ButtonPick10");
        GameResult result = SlotsGame.instance.gameResult;
        // The loop polls every half second, at most 20 times or 10 seconds, until a retrigger
        // moves the total off 10; the retrigger then makes it 20.
        for (int i = 0; i < 20 && result.FreeSpinTotalCount == 10; i++)
        {
            host.Wait(0.5f);
        }
        Assert.Equal(20, result.FreeSpinTotalCount);
        // The ten-spin pick stays type 1 through the retrigger.
        Assert.Equal(1, ThreePigsFunc.m_ThreePigsData.nFreeSpinType);
        host.Wait(5.5f);
        Assert.Contains("popups: FreeSpinsAgain", host.Screen());
        host.Wait(4f);
        // After the FreeSpinsAgain pop-up the counter shows one of the 20 free spins played.
        Assert.Contains("ValueFreeSpinNum=19/20", host.Screen());
    }

    [Fact]
    public void TheMeterThePoolAndThePickComeBackFromTheDataFile()
    {
        Host host = Enter(2);
        ForceScatters();
        Only(0, STRAW);
        Only(3, SCATTER, BRICK);
        Only(4, WOOD);
        host.Click("ButtonSpin");
        host.Wait(10f);
        // the collect's end leaves spin off while the pick waits
        Assert.False(SceneSlotGame.instance.btnSpin.interactable);
        host.Click("ButtonPick20");
        host.Wait(3f);
        ThreePigsData data = ThreePigsFunc.m_ThreePigsData;
        Assert.Equal(1, data.nCollectedNum);
        // The twenty-spin pick is stored as type 0.
        Assert.Equal(0, data.nFreeSpinType);

        // the game starts again from its saves
        host = new Host(Host.FindProjectRoot(), s_strSaves);
        ThreePigsFunc.m_ThreePigsData = new ThreePigsData();
        ThreePigsFunc.m_listFreeSpinPigTags.Clear();
        host.EnterTheme("ThreePigs", 2);
        host.Wait(0.1f);
        Assert.Equal(1, ThreePigsFunc.m_ThreePigsData.nCollectedNum);
        Assert.Equal(data.fJackpotValue, ThreePigsFunc.m_ThreePigsData.fJackpotValue);
        Assert.Equal(0, ThreePigsFunc.m_ThreePigsData.nFreeSpinType);
        Assert.True(SlotsGame.instance.gameResult.HasFreeSpin());
        // The pick restored from the saves is the single tag "pig1".
        Assert.Equal(new[] { "pig1" }, ThreePigsFunc.m_listFreeSpinPigTags);
    }

    [Fact]
    public void TheLevelDataRunsTheSimulation()
    {
        TextWriter output = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        // The try/finally restores Console.Out even if entering the level throws.
        try
        {
            Enter(4, 3000);
        }
        finally
        {
            System.Console.SetOut(output);
        }
        // First throws if no line has this prefix, which fails the test.
        string strLine = log.ToString().Split('\n').First(s => s.StartsWith("-----Simulation returnRate-----: "));
        // Splitting "-----Simulation returnRate-----: 0.95" on spaces puts the number at index 2;
        // the invariant culture reads the dot as the decimal point.
        float fRate = float.Parse(strLine.Split(' ')[2], System.Globalization.CultureInfo.InvariantCulture);
        // A wide range, because 3000 simulated spins give a noisy return rate.
        Assert.InRange(fRate, 0.3f, 3f);
        // The first jackpot item was hit at least once during the simulation.
        Assert.True(SlotsGame.instance.resultTest.m_TestJackPotBonusItems[0].Hit > 0);
        // the simulation plays at a bet of 1 and leaves the saved meter, the pool and the bet alone
        Assert.Equal(0, ThreePigsFunc.m_ThreePigsData.nCollectedNum);
        Assert.Equal(0, ThreePigsFunc.m_ThreePigsData.fJackpotValue);
        Assert.Equal(OldLevelCommonFunc.getTotalBetList()[0], SceneSlotGame.instance.m_nTotalBet);
    }
}
