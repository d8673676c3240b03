/*
 * Tests the diamond store: BuyProductID only shows the loading panel until the next frame, while
 * each purchase reported through UnityPurchasing credits diamonds, saves CurrencyData and updates
 * the diamond text when one is set.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    Purchaser Shop(bool withText = true)
    {
        Scenes.Data();
        Purchaser purchaser = Scenes.Add<Purchaser>("Purchaser");
        purchaser.diamondCurrencyText = withText ? Scenes.Add<Text>("Diamonds") : null;
        purchaser.loadingPanel = new GameObject("Loading");
        purchaser.loadingPanel.SetActive(false);
        Host.Frame(0.02f);
        return purchaser;
    }

    int SavedDiamonds() => Saved("CurrencyData")["Diamonds"];

    [Fact]
    public void EachReportedPurchaseCreditsTheCodedDiamondsAndSavesThem()
    {
        Purchaser purchaser = Shop();
        CurrencyData.Diamonds = 30;
        purchaser.BuyProductID("diamond800");
        Assert.True(purchaser.loadingPanel.activeSelf);
        Host.Frame(0.02f);
        Assert.False(purchaser.loadingPanel.activeSelf);
        Assert.Equal(30, CurrencyData.Diamonds);

        int total = 30;
        // Credit depends on the id, not the number in it: diamond400 gives 500, diamond3200 gives
        // 0; from 30 the total runs 230, 730, 1730, 3730, 3730.
        foreach ((string id, int credit) in new[] { ("diamond200", 200), ("diamond400", 500), ("diamond800", 1000), ("diamond1600", 2000), ("diamond3200", 0) })
        {
            total += credit;
            Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.ReportPurchase(id));
            Assert.Equal(total, CurrencyData.Diamonds);
            Assert.Equal(total, SavedDiamonds());
            Assert.Equal(total.ToString(), purchaser.diamondCurrencyText.text);
        }
    }

    [Fact]
    public void AnUnknownProductOrAShopWithoutACounterBuysNothingAndStillCredits()
    {
        Purchaser purchaser = Shop(false);
        purchaser.BuyProductID("diamond6400");
        Host.Frame(0.02f);
        Assert.False(purchaser.loadingPanel.activeSelf);
        Assert.Equal(0, CurrencyData.Diamonds);

        // Without a diamond text the report still credits and saves 200.
        UnityPurchasing.ReportPurchase("diamond200");
        Assert.Equal(200, SavedDiamonds());
    }
}
