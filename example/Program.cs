/*
 * Runs the menus by hand and prints what each step shows. It boots the app, selects level S1.2,
 * opens the Facebook panel and logs in, then opens the special page with mission start on and
 * continues. Next it selects the level after S1.2 with mission start off, fires the pin's
 * animation events and continues to the task screen. Last it closes the page and prints a weapon
 * sale checked against the booted inventory.
 */
using System;
using Sniper.UI.Menus;
using Store.Offer;
using TelneDor.Menu;
using TelneDor.Services.SocialNetworking;
using UnityEngine;
using UnityEngine.UI;
using static System.Console;

Scenes.LoadBoot();
App.NetworkUser.UserName = "Wolf";
// Region 1, level 5 is S1.2, the third special level of that region.
Scenes.Select(1, 5);
var panel = Scenes.LoadFacebookUser();
WriteLine("Facebook panel: " + panel.Get<Text>("_userName").text);
((FacebookService)App.Facebook).LogIn(new FacebookUser { Picture = new Texture { name = "wolf.png" } });
WriteLine("After Facebook log-in: avatar " + panel.Get<RawImage>("_userAvatar").texture.name);

var page = Scenes.LoadSpecialPage();
var sound = App.MenuMusic.GetComponent<AudioSource>();
Action<string> show = title => WriteLine(title + ", grid at x " + page.Get<Transform>("_grid").localPosition.x + ":\n  " + string.Join("\n  ", Scenes.Strip(page)));
WriteLine("Special level animation enabled: " + page.Enabled);
page.EndPageCallBack += level => WriteLine("Mission starts: " + level.Title);
page.SelectMissionStartOrOff = true;
// Two seconds of tween updates let the grid settle before the strip is printed.
Scenes.Play(2);
show("Special page at mission start, text \"" + page.Get<Text>("_levelDesc").text + "\"");
page.Continue();
WriteLine("Continue: sound " + sound.LastPlayed.name + ", button interactable " + page.Get<Button>("_continueBtn").interactable);

// Level 6 of region 1 is the normal level N1.3, which comes right after S1.2.
Scenes.Select(1, 6);
page.SelectMissionStartOrOff = false;
Scenes.Play(2);
var passed = page.Get<GameObject>("_hasPassSpecialItem").GetComponent<SpecialAnimatorEvent>();
show("After the mission is won");
passed.OnSpecialAnimGray();
passed.OnSpecialAnimEnd();
Scenes.Play(2);
show("The animation ends");
page.Continue();
WriteLine("Continue: sound " + sound.LastPlayed.name + ", task screen shown " + page.Get<UIScreen>("_taskScreen").gameObject.activeSelf);
page.ShowBannerPopUp += () => WriteLine("Page closed: banner pop-up shown");
page.Dismiss();

var sale = new WeaponSalePromotion { ExpiresAt = DateTime.UtcNow.AddDays(1).ToString("yyyy-MM-ddTHH:mm:ssZ") };
sale.Items.Add(new WeaponSalePromotionItem { ItemId = "rifle", Discount = 30 });
sale.Items.Add(new WeaponSalePromotionItem { ItemId = "medkit", Discount = 50 });
WriteLine("Weapon sale: expires " + sale.HasExpireDate + " at " + sale.ExpiresAtTime + ", time left " + sale.TimeLeft + ", expired " + sale.IsExpired
    + ", up to " + sale.MaxDiscount + "% off, weapons on sale " + sale.HasAvailableWeapons);
