/*
 * Builds the game's objects in code and reads them back for the example and the tests. Set and Get
 * reach private fields by reflection, and New makes a GameObject that holds one component.
 * LoadBoot starts App on four regions of generated levels, and Select marks one level selected and
 * every level before it completed. The load methods wire the UI objects; Play advances tweens, and
 * Strip and Describe print the special strip.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Sniper.UI.Menus;
using TelneDor;
using TelneDor.Menu;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Takes name and value pairs, so the count must be even; a name with no matching field on the
    /// runtime type leaves Field null, and SetValue then fails.
    /// </summary>
    public static T Set<T>(this T target, params object[] fieldsAndValues)
    {
        for (var i = 0; i < fieldsAndValues.Length; i += 2)
        {
            Field(target, (string)fieldsAndValues[i]).SetValue(target, fieldsAndValues[i + 1]);
        }
        return target;
    }

    public static T Get<T>(this object target, string field)
    {
        return (T)Field(target, field).GetValue(target);
    }

    private static FieldInfo Field(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    /// <summary>
    /// Returns the object's existing component of type T when there is one, so New&lt;Transform&gt;
    /// hands back the object's own Transform; an inactive object lets callers set fields before
    /// Awake and OnEnable run.
    /// </summary>
    private static T New<T>(Component parent = null, bool active = true) where T : Component
    {
        var gameObject = new GameObject();
        gameObject.SetActive(active);
        if (parent)
        {
            gameObject.transform.SetParent(parent.gameObject.transform);
        }
        return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
    }

    public static void LoadBoot()
    {
        var regions = new List<RegionData>();
        // Regions 0 to 2 get ten levels that alternate normal and special and pair up by i / 2, so
        // i = 5 in region 1 is S1.2 with Number 2; region 3 gets one normal level.
        for (var number = 0; number < 4; number++)
        {
            var region = new RegionData { Number = number, Title = "R" + number };
            for (var i = 0; i < (number < 3 ? 10 : 1); i++)
            {
                var level = i % 2 == 0 ? new LevelData() : new SpecialLevelData { LevelType = LevelData.Type.Special, Picture = new Texture() };
                level.Title = (i % 2 == 0 ? "N" : "S") + number + "." + i / 2;
                level.BriefMenus = "Brief of " + level.Title;
                level.Number = i / 2;
                level.Region = region;
                region.Levels.Add(level);
            }
            regions.Add(region);
        }
        var items = new List<ItemData> { new WeaponDatas.WeaponData { UniqueId = "rifle" }, new ItemData { UniqueId = "medkit" } };
        var music = New<MenuMusic>().Set("_missionStartSound", new AudioClip { name = "mission start" }, "_buttonClick", new AudioClip { name = "click" });
        music.gameObject.AddComponent<AudioSource>();
        // App starts inactive so that its serialized fields are filled before Awake copies them
        // into the static user data.
        New<App>(null, false).Set("_regions", regions, "_items", items, "_menuMusic", music).gameObject.SetActive(true);
    }

    public static void Select(int region, int level)
    {
        var regions = App.User.Regions;
        regions.Selected = regions[region];
        regions.Selected.SelectedLevel = regions.Selected.Levels[level];
        var completed = true;
        // Walks all levels in region order; completed turns false at the selected level and stays
        // false, so Select(1, 5) completes all of region 0 and the five levels before S1.2.
        foreach (var each in regions.SelectMany(each => each.Levels))
        {
            completed &= each != App.SelectedLevel;
            each.IsCompleted = completed;
        }
    }

    public static UIFacebookUser LoadFacebookUser()
    {
        // The panel stays inactive until its fields are set, so it is enabled with them in place.
        var panel = New<UIFacebookUser>(null, false).Set("_userAvatar", New<RawImage>(), "_userName", New<Text>());
        panel.gameObject.SetActive(true);
        return panel;
    }

    public static UISpecialPage LoadSpecialPage()
    {
        var page = New<UISpecialPage>();
        var pin = New<UISpecialPin>(null, false);
        // The pin and header are inactive templates whose parts are child objects, so Instantiate
        // copies the parts and points the copy's fields at them; next and last start hidden.
        pin.Set("_title", New<Text>(pin), "_mapBg", New<RawImage>(pin), "_leftImg", New<Image>(pin), "_rightImg", New<Image>(pin),
            "_lockObject", New<Transform>(pin).gameObject, "_nextObject", New<Transform>(pin, false).gameObject, "_specialPage", page);
        pin.gameObject.AddComponent<Animator>().enabled = false;
        pin.gameObject.AddComponent<SpecialAnimatorEvent>();
        var header = New<UISpecialNamePin>(null, false);
        header.Set("_title", New<Text>(header), "_lockObject", New<Transform>(header).gameObject, "_lastObject", New<Transform>(header, false).gameObject);
        var menus = New<UIControl>();
        page.Set("_levelDesc", New<Text>(page), "_grid", New<Transform>(page), "_specialItem", pin.gameObject, "_specialItemName", header.gameObject,
            "_specialItemList", new List<Transform>(), "_lockMaterial", new Material { name = "grey" }, "_menus", menus,
            "_taskScreen", New<UIScreen>(menus, false), "_continueBtn", New<Button>(page));
        return page;
    }

    public static void Play(float seconds)
    {
        // Runs seconds times ten updates of 0.1 s each, so Play(2) advances each running tween by
        // 2 s in 20 steps.
        for (var frame = 0; frame < seconds * 10; frame++)
        {
            DOTween.Update(0.1f);
        }
    }

    public static List<string> Strip(UISpecialPage page)
    {
        return page.Get<List<Transform>>("_specialItemList").Select(Describe).ToList();
    }

    public static string Describe(Component item)
    {
        var pin = item.GetComponent<UISpecialPin>();
        // Any item without a UISpecialPin is read as a region header, such as "== R3 locked last".
        if (!pin)
        {
            var header = item.GetComponent<UISpecialNamePin>();
            return "== " + header.Get<Text>("_title").text + Shown(header, "_lockObject", " locked") + Shown(header, "_lastObject", " last");
        }
        var map = pin.Get<RawImage>("_mapBg").material;
        var trigger = pin.GetComponent<Animator>().Trigger;
        // A pin reads as its title, lock and next markers, left fill, map material and last
        // trigger, such as "S1.2 fill 0 grey plays pass".
        return pin.Get<Text>("_title").text + Shown(pin, "_lockObject", " locked") + Shown(pin, "_nextObject", " next") + " fill " + pin.Get<Image>("_leftImg").fillAmount
            + (map ? " " + map.name : "") + (trigger != null ? " plays " + trigger : "");
    }

    private static string Shown(Component owner, string field, string text)
    {
        return owner.Get<GameObject>(field).activeSelf ? text : "";
    }
}
