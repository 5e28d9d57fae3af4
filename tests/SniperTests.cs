/*
 * NUnit tests that boot a fresh App before each test and drive the menus through Scenes, asserting
 * what the player sees. They cover Facebook avatar updates, weapon sale expiry and discounts, the
 * remote switch for the special animation, and the previous special level. They also cover the
 * special page's strip, grid scroll, continue button and closing. Show selects a level and sets
 * the page's mission start flag, and it reuses a page when given one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Sniper.UI.Menus;
using Store.Offer;
using TelneDor;
using TelneDor.Menu;
using TelneDor.Services.SocialNetworking;
using UnityEngine;
using UnityEngine.UI;

public class SniperTests
{
    [SetUp]
    public void StartApp()
    {
        // A fresh boot replaces App's statics and the remote config, so no state carries over
        // between tests.
        Scenes.LoadBoot();
    }

    [Test]
    public void FacebookPanelShowsThePlayerWhileEnabled()
    {
        App.NetworkUser.UserName = "Wolf";
        var panel = Scenes.LoadFacebookUser();
        var avatar = panel.Get<RawImage>("_userAvatar");
        var facebook = (FacebookService)App.Facebook;
        var first = new Texture();
        var second = new Texture();
        Assert.That(panel.Get<Text>("_userName").text, Is.EqualTo("Wolf"));
        facebook.LogIn(new FacebookUser { Picture = first });
        Assert.That(avatar.texture, Is.SameAs(first));
        facebook.LogIn(new FacebookUser { Picture = second });
        Assert.That(avatar.texture, Is.SameAs(second));
        // While the panel is disabled, a log-in must leave the avatar on the second picture.
        panel.gameObject.SetActive(false);
        facebook.LogIn(new FacebookUser { Picture = first });
        Assert.That(avatar.texture, Is.SameAs(second));
    }

    [Test]
    public void WeaponSalePromotionExpiresAndFindsItsWeapons()
    {
        var now = DateTime.UtcNow;
        var ahead = new WeaponSalePromotion { ExpiresAt = now.AddDays(1).ToString("yyyy-MM-ddTHH:mm:ssZ") };
        var past = new WeaponSalePromotion { ExpiresAt = now.AddDays(-1).ToString("yyyy-MM-ddTHH:mm:ssZ") };
        var none = new WeaponSalePromotion();
        Assert.That(new[] { ahead.HasExpireDate, past.HasExpireDate, none.HasExpireDate }, Is.EqualTo(new[] { true, true, false }));
        Assert.That(new[] { ahead.IsExpired, past.IsExpired, none.IsExpired }, Is.EqualTo(new[] { false, true, false }));
        // ExpiresAt keeps only whole seconds, so up to a second is cut off; the two-second
        // tolerance also covers run time.
        Assert.That(ahead.TimeLeft, Is.EqualTo(TimeSpan.FromDays(1)).Within(TimeSpan.FromSeconds(2)));
        Assert.That(none.ExpiresAtTime, Is.EqualTo(DateTime.MaxValue));
        none.Items.Add(new WeaponSalePromotionItem { ItemId = "unknown", Discount = 10 });
        none.Items.Add(new WeaponSalePromotionItem { ItemId = "medkit", Discount = 40 });
        // MaxDiscount is the higher of 10 and 40; medkit is a plain ItemData and unknown is not in
        // the inventory, so no weapon is available until rifle, a WeaponData, is added.
        Assert.That(none.MaxDiscount, Is.EqualTo(40));
        Assert.That(none.HasAvailableWeapons, Is.False);
        none.Items.Add(new WeaponSalePromotionItem { ItemId = "rifle", Discount = 20 });
        Assert.That(none.HasAvailableWeapons, Is.True);
    }

    [Test]
    public void SpecialLevelAnimationFollowsTheRemoteConfig()
    {
        var page = Scenes.LoadSpecialPage();
        Assert.That(page.Enabled, Is.True);
        // Enabled is read live, so a config value under SpecialPage overrides the default of true.
        Services.RemoteConfig.Values["SpecialPage"] = new UISpecialPage.UISpecialPageConfig { ShowSpecialLevelAnimation = false };
        Assert.That(page.Enabled, Is.False);
    }

    [Test]
    public void PreviousSelectedSpecialLevelCountsTheSelectedOneOnlyWhenAsked()
    {
        var regions = App.User.Regions;
        // Level 3 of region 1 is S1.1. Level 0 is N1.0, whose last earlier special level is S0.4.
        // Level 1 of region 0 is S0.0, the first special level, so excluding it leaves none.
        Scenes.Select(1, 3);
        Assert.That(regions.PreviousSelectedSpecialLevel(true).Title, Is.EqualTo("S1.1"));
        Assert.That(regions.PreviousSelectedSpecialLevel(false).Title, Is.EqualTo("S1.0"));
        Scenes.Select(1, 0);
        Assert.That(regions.PreviousSelectedSpecialLevel(true).Title, Is.EqualTo("S0.4"));
        Scenes.Select(0, 1);
        Assert.That(regions.PreviousSelectedSpecialLevel(false), Is.Null);
    }

    private static UISpecialPage Show(int region, int level, bool missionStart, UISpecialPage page = null)
    {
        Scenes.Select(region, level);
        page = page ?? Scenes.LoadSpecialPage();
        page.SelectMissionStartOrOff = missionStart;
        return page;
    }

    [Test]
    public void MissionStartUnlocksTheSelectedLevelAndMovesToIt()
    {
        var page = Show(1, 5, true);
        Scenes.Play(2);
        // Completed pins before S1.2 show full fill and the grey material, S1.2 shows its next
        // marker, and later pins and regions are locked.
        Assert.That(string.Join(", ", Scenes.Strip(page)), Does.Contain("S0.4 fill 1 grey, == R1, S1.0 fill 1 grey, S1.1 fill 1 grey, S1.2 next fill 0, S1.3 locked fill 0, S1.4 locked fill 0, == R2 locked"));
        Assert.That(page.Get<Text>("_levelDesc").text, Is.EqualTo("Brief of S1.2"));
        Assert.That(page.Get<Transform>("_grid").localPosition.x, Is.EqualTo(-1750));
    }

    [Test]
    public void AfterASpecialMissionItsPinPassesAndTheNextOneShows()
    {
        var page = Show(1, 6, false);
        var grid = page.Get<Transform>("_grid");
        // With N1.3 selected, index 9 of the strip is S1.2, the special level just before it.
        var played = page.Get<List<Transform>>("_specialItemList")[9].GetComponent<SpecialAnimatorEvent>();
        Scenes.Play(2);
        Assert.That(grid.localPosition.x, Is.EqualTo(-1750));
        Assert.That(Scenes.Describe(played), Is.EqualTo("S1.2 fill 0 plays pass"));
        played.OnSpecialAnimGray();
        Assert.That(Scenes.Describe(played), Is.EqualTo("S1.2 fill 0 grey plays pass"));
        played.OnSpecialAnimEnd();
        Scenes.Play(2);
        // The pass end moves the grid 250 further left, from -1750 to -2000, and S1.3 then plays
        // next.
        Assert.That(grid.localPosition.x, Is.EqualTo(-2000));
        Assert.That(Scenes.Strip(page)[10], Is.EqualTo("S1.3 locked fill 0 plays next"));
        // Reuses the page for N3.0 in the last region, whose only level is normal.
        Show(3, 0, false, page);
        Scenes.Play(2);
        page.Get<GameObject>("_hasPassSpecialItem").GetComponent<SpecialAnimatorEvent>().OnSpecialAnimEnd();
        Scenes.Play(2);
        Assert.That(grid.localPosition.x, Is.EqualTo(-2500));
    }

    [Test]
    public void ContinueStartsTheMissionOrShowsTheTasks()
    {
        var page = Show(1, 5, false);
        var sound = App.MenuMusic.GetComponent<AudioSource>();
        var started = new List<SpecialLevelData>();
        page.Continue();
        Assert.That(sound.LastPlayed.name, Is.EqualTo("click"));
        // With mission start off, Continue plays the click and shows the task screen.
        Assert.That(page.Get<UIScreen>("_taskScreen").gameObject.activeSelf, Is.True);
        page.EndPageCallBack += started.Add;
        page.SelectMissionStartOrOff = true;
        page.Continue();
        Assert.That(sound.LastPlayed.name, Is.EqualTo("mission start"));
        Assert.That(started.Select(level => level.Title), Is.EqualTo(new[] { "S1.2" }));
        Assert.That(page.Get<Button>("_continueBtn").interactable, Is.False);
    }

    [Test]
    public void ClosingThePageDropsTheMissionCallbackAndShowsTheBannerOnce()
    {
        var page = Show(1, 5, true);
        var started = 0;
        var banners = 0;
        page.EndPageCallBack += level => started++;
        page.ShowBannerPopUp += () => banners++;
        page.Dismiss();
        // The page is disabled twice, by Dismiss and by SetActive(false), and Continue follows,
        // yet the test expects no mission start and one banner.
        page.gameObject.SetActive(true);
        page.gameObject.SetActive(false);
        page.Continue();
        Assert.That(started, Is.EqualTo(0));
        Assert.That(banners, Is.EqualTo(1));
    }

    [Test]
    public void PinShowsCompletedCurrentAndLockedLevels()
    {
        Scenes.Select(1, 5);
        // Instantiate copies the template pin with its children and points the copy's fields at
        // them, so SetValue changes only the copy.
        var pin = UnityEngine.Object.Instantiate(Scenes.LoadSpecialPage().Get<GameObject>("_specialItem")).GetComponent<UISpecialPin>();
        // AllSpecialLevels holds five per region, so index 6 is S1.1 and index 7 is S1.2, the
        // selected level.
        var levels = App.User.Regions.AllSpecialLevels.ToList();
        pin.SetValue(null);
        Assert.That(pin.gameObject.activeSelf, Is.False);
        pin.SetValue(levels[0]);
        Assert.That(Scenes.Describe(pin), Is.EqualTo("S0.0 fill 1 grey"));
        pin.SetValue(levels[6], true);
        Assert.That(Scenes.Describe(pin), Is.EqualTo("S1.1 fill 0"));
        pin.SetValue(levels[7]);
        Assert.That(Scenes.Describe(pin), Is.EqualTo("S1.2 locked fill 0"));
    }

    [TestCase(0, "S0.0", "== R0, == R1 locked, == R2 locked")]
    [TestCase(1, "S0.0", "== R0, == R1, == R2 locked, == R3 locked")]
    [TestCase(2, "S1.0", "== R1, == R2, == R3 locked last")]
    public void StripHoldsTheRegionsAroundTheSelectedOne(int region, string firstPin, string headers)
    {
        // The inner Show first builds the page for another region, then the same page is shown
        // again, so the strip must be rebuilt; region 2's strip starts at S1.0 and ends at R3,
        // which is marked last.
        var strip = Scenes.Strip(Show(region, 1, true, Show((region + 1) % 3, 1, true)));
        Assert.That(strip[1], Does.StartWith(firstPin));
        Assert.That(string.Join(", ", strip.Where(item => item.StartsWith("=="))), Is.EqualTo(headers));
    }
}
