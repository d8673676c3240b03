/*
 * Exercises the circular skin showcase: turning it with the left and right buttons, buying the
 * front skin with coins, diamonds or crystals, selecting it, and leaving for the menu scene. Shop
 * stores the showcase and an index-to-object lookup in fields that Turn, AssertFront and
 * AssertSprite read, so each test calls it first. Purchases and selections are checked in memory
 * and again after a fresh Scenes.Data() load.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    CircleShowCase shop;
    GameObject[] byIndex;

    void Shop(params int[] priceAndType)
    {
        shop = Scenes.Add<CircleShowCase>("ShowCase");
        shop.transform.position = new Vector3(1, 0, 5);
        shop.skinsData = Scenes.Data().GetComponent<SkinsData>();
        shop.radius = 3;
        shop.speedOfMovement = 2;
        // priceAndType holds one price-then-type pair per skin; type 0 is coins, 1 diamonds, 2
        // crystals, matching typeSprites.
        int n = priceAndType.Length / 2;
        byIndex = new GameObject[n];
        shop.skin = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            SkinParameters p = Scenes.Add<SkinParameters>("Skin" + i);
            p.index = i;
            p.price = priceAndType[2 * i];
            p.type = priceAndType[2 * i + 1];
            // shop.skin holds the skins in reverse, so placement checks go by
            // SkinParameters.index, not array order.
            byIndex[i] = shop.skin[n - 1 - i] = p.gameObject;
        }
        shop.button17Script = Scenes.Add<Button17Script>("Button17");
        shop.button17Script.priceText = Scenes.Add<Text>("Price");
        shop.button17Script.typeSprites = new[] { Scenes.Add<SpriteRenderer>("Coin"), Scenes.Add<SpriteRenderer>("Diamond"), Scenes.Add<SpriteRenderer>("Crystal") };
        shop.buyPanel = Off("BuyPanel");
        shop.selectedPanel = Off("SelectedPanel");
        shop.selectButton = Off("Select").AddComponent<Button>();
        shop.notLightBulbs = Off("NotCoins");
        shop.notDiamonds = Off("NotDiamonds");
        shop.notCrystals = Off("NotCrystals");
        shop.notSavedAya = Off("NotSavedAya");
        shop.crystals = Off("Crystals");
        shop.coinCurrencyText = Scenes.Add<Text>("Coins");
        shop.diamondCurrencyText = Scenes.Add<Text>("Diamonds");
        shop.crystalsCurrencyText = Scenes.Add<Text>("Crystals");
    }

    static GameObject Off(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    void Turn(bool right)
    {
        if (right) shop.RightButton();
        else shop.LeftButton();
        // Thirty frames let the started turn end before anything is checked.
        Frames(30);
    }

    void AssertFront(int front)
    {
        int n = byIndex.Length;
        for (int i = 0; i < n; i++)
        {
            // Slots count from the front skin round the circle. Slot 0 sits at angle -π/2, toward
            // -z from the centre (1, 0, 5); the others spread from 0 to π, or sit at π/2 when n is
            // 2. For n = 5, front 1: skin 2 has slot 1, angle 0, position (4, 0, 5); skin 0 has
            // slot 4, angle π, position (-2, 0, 5).
            int slot = (i - front + n) % n;
            double angle = slot == 0 ? -Math.PI / 2 : n == 2 ? Math.PI / 2 : (slot - 1) * Math.PI / (n - 2);
            Vector3 at = byIndex[i].transform.position;
            Assert.True(Math.Abs(at.x - 1 - 3 * Math.Cos(angle)) < 1e-3 && at.y == 0 && Math.Abs(at.z - 5 - 3 * Math.Sin(angle)) < 1e-3, "skin " + i);
        }
    }

    void AssertSprite(int type)
    {
        for (int i = 0; i < 3; i++) Assert.Equal(i == type, shop.button17Script.typeSprites[i].gameObject.activeSelf);
    }

    [Fact]
    public void ShopTurnsBuysAndWearsASkinThenGoesBackToTheMenu()
    {
        CurrencyData.Coins = 120;
        // Skin 0 is free, 1 costs 100 coins, 2 ten diamonds, 3 three crystals, 4 fifty coins; 120
        // coins buy skin 1 and leave 20.
        Shop(0, 0, 100, 0, 10, 1, 3, 2, 50, 0);
        shop.skinsData.isCompleteSet = false;
        Host.Frame(0.02f);
        AssertFront(0);
        Assert.True(shop.selectButton.gameObject.activeSelf);

        Turn(true);
        AssertFront(1);
        Assert.True(shop.buyPanel.activeSelf);
        Assert.Equal("100", shop.button17Script.priceText.text);
        AssertSprite(0);

        shop.Button17();
        Assert.Equal(20, CurrencyData.Coins);
        Assert.Equal("20", shop.coinCurrencyText.text);
        Assert.False(shop.buyPanel.activeSelf);
        Assert.True(shop.selectButton.gameObject.activeSelf);

        shop.Button18();
        Assert.True(shop.selectedPanel.activeSelf);
        Assert.False(shop.selectButton.gameObject.activeSelf);

        // Clearing coins in memory makes the reload prove that the 20 left, ownership and skin 1
        // on hood and legs were saved.
        CurrencyData.Coins = 0;
        SkinsData saved = Scenes.Data().GetComponent<SkinsData>();
        saved.isCompleteSet = false;
        Host.Frame(0.02f);
        Assert.Equal(20, CurrencyData.Coins);
        Assert.True(saved.hasSkin(1));
        Assert.Equal(1, saved.activeSkinHoodIndex);
        Assert.Equal(1, saved.activeSkinLegsIndex);
        Assert.True(saved.isCompleteSet);

        ButtonShopCanvas canvas = Scenes.Add<ButtonShopCanvas>("ShopCanvas");
        canvas.levelLoader = Scenes.Add<LevelLoader>("LevelLoader");
        canvas.Button15();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(5)]
    public void TurnsBringTheNextOrPreviousSkinToTheFrontRoundTheCircle(int n)
    {
        Shop(new int[2 * n]);
        Host.Frame(0.02f);
        Turn(true);
        AssertFront(1 % n);
        Turn(false);
        Turn(false);
        AssertFront(n - 1);

        // Only 5 frames leave the turn running, when no panel or button may show; a press made
        // then is expected to be ignored, so each turn ends one step from where it began.
        shop.LeftButton();
        Frames(5);
        Assert.False(shop.buyPanel.activeSelf || shop.selectButton.gameObject.activeSelf || shop.selectedPanel.activeSelf);
        shop.RightButton();
        Frames(30);
        AssertFront(n - 2);
        shop.RightButton();
        Frames(5);
        shop.LeftButton();
        Frames(30);
        AssertFront(n - 1);
    }

    [Fact]
    public void BuyingNeedsTheBalanceAndCrystalSkinsNeedTheRescue()
    {
        CurrencyData.Coins = 99;
        CurrencyData.Diamonds = 9;
        CurrencyData.Crystals = 5;
        OptionsData.isAyaRescued = true;
        // 99 coins are one short of skin 1 and 9 diamonds one short of skin 2; skin 3 takes 3 of
        // the 5 crystals, leaving 2, too few for skin 4.
        Shop(0, 0, 100, 0, 10, 1, 3, 2, 3, 2);
        Host.Frame(0.02f);
        Assert.True(shop.crystals.activeSelf);
        Assert.Equal("5", shop.crystalsCurrencyText.text);

        Turn(true);
        shop.Button17();
        Assert.True(shop.notLightBulbs.activeSelf);
        Assert.Equal(99, CurrencyData.Coins);
        Assert.False(shop.skinsData.hasSkin(1));

        Turn(true);
        AssertSprite(1);
        shop.Button17();
        Assert.True(shop.notDiamonds.activeSelf);
        CurrencyData.Diamonds = 10;
        shop.Button17();
        Assert.Equal("0", shop.diamondCurrencyText.text);
        Assert.True(shop.skinsData.hasSkin(2));

        Turn(true);
        AssertSprite(2);
        // Crystal skins also need isAyaRescued; without it notSavedAya shows and no crystals are
        // spent.
        OptionsData.isAyaRescued = false;
        shop.Button17();
        Assert.True(shop.notSavedAya.activeSelf);
        Assert.Equal(5, CurrencyData.Crystals);
        OptionsData.isAyaRescued = true;
        shop.Button17();
        Assert.Equal(2, CurrencyData.Crystals);
        Assert.Equal("2", shop.crystalsCurrencyText.text);

        Turn(true);
        shop.Button17();
        Assert.True(shop.notCrystals.activeSelf);
        Assert.False(shop.skinsData.hasSkin(4));

        // Overwriting balances in memory means the reload must bring back 0 diamonds, 2 crystals
        // and both bought skins.
        CurrencyData.Diamonds = CurrencyData.Crystals = 9;
        SkinsData saved = Scenes.Data().GetComponent<SkinsData>();
        Host.Frame(0.02f);
        Assert.Equal(0, CurrencyData.Diamonds);
        Assert.Equal(2, CurrencyData.Crystals);
        Assert.True(saved.hasSkin(2) && saved.hasSkin(3));
    }
}
