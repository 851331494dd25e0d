/*
 * Drives scenes and singletons through a test host and checks platform effects: quit events,
 * interstitial ads, purchase requests and gold kept in PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    static int Quits(Action act)
    {
        int n = 0;
        Action count = () => n++;
        Application.quitting += count;
        // Unsubscribing in finally stops the counter from outliving a throwing action or counting
        // quits from later tests.
        try { act(); } finally { Application.quitting -= count; }
        return n;
    }

    static int Gold { get { return PlayerPrefs.GetInt("_gold"); } }

    [Fact]
    public void SignatureCheckQuitsOnForeignDevice()
    {
        Assert.Equal(2, Quits(() => { Load("MainUI"); Host.Frame(); }));
    }

    [Fact]
    public void DeathShowsAdAndExitQuits()
    {
        PlayerPrefs.SetInt("GameTutorial", 1);
        Load("Space");
        Host.Frame();
        Find<Gamecontroller>("gamecontroller").GameDeath();
        Assert.Single(AndroidDevice.interstitials);
        Assert.Equal(1, Quits(Tongji.ExitGame));
    }

    [Theory]
    [InlineData("huanying001", true)]
    [InlineData("huanying009", false)]
    public void UnpaidBuyShowsFailedPanel(string id, bool sent)
    {
        Load("MainUI");
        PlayerPrefs.SetInt("_gold", 50);
        Tongji.instence.Buy(id);
        // Only the first id reaches the device as a purchase request; either way the failed panel
        // opens and gold stays at 50.
        Assert.Equal(sent ? new[] { id } : new string[0], AndroidDevice.purchaseRequests);
        Assert.True(UImain.instece.uIGoumaiShibai.activeSelf);
        Assert.Equal(50, Gold);
    }

    [Fact]
    public void PaidPacksAndVideoAddGold()
    {
        Load("MainUI");
        int last = 0;
        for (int i = 1; i <= 4; i++)
        {
            int before = Gold;
            Tongji.instence.BuyChenggong("huanying00" + i);
            // Each of the four packs must add strictly more gold than the pack before it.
            Assert.True(Gold - before > last);
            last = Gold - before;
        }
        int packs = Gold;
        Tongji.instence.ShipinBofangchenggong();
        Assert.True(Gold > packs);
        // The gold label must match the stored count after the video reward.
        Assert.Equal(Gold.ToString(), UImain.instece.goldText.text);
    }
}
