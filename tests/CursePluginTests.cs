/*
 * Tests that loading the curse plug-in appends its cards to the shared list after one earlier card
 * and logs the list's new length. Each test first calls Load, which resets Plugin.All, sends the
 * console to a buffer while the private Awake runs through reflection, and returns the trimmed
 * output. Get then finds cards by id. The checks cover flags and stats, the five-tier families,
 * the weather cards and the mimic card's availability.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using RENLELIO.Gift;
using Xunit;

namespace RENLELIO.Curse.Tests;

/// <summary>
/// Plugin.All and the console are shared by the whole run, so every test sits in this one class,
/// whose tests xunit runs one at a time, and starts from a list that holds one earlier card.
/// </summary>
public class CursePluginTests
{
    readonly Card earlier = new() { Id = "gift_card" };

    /// <summary>Does the host's part: creates the plug-in and calls its private Awake as Unity does.</summary>
    string Load()
    {
        // Plugin.All is static and keeps every card from earlier tests, so it is emptied and
        // refilled with the single earlier card before each load.
        Plugin.All.Clear();
        Plugin.All.Add(earlier);
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // The finally block restores the real console even when Awake throws, so later tests and
        // the runner still write to it.
        try { typeof(CursePlugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(new CursePlugin(), null); }
        finally { Console.SetOut(console); }
        return output.ToString().Trim();
    }

    /// <summary>
    /// Single throws when the id is missing or occurs twice, so every lookup also checks that the
    /// id is unique.
    /// </summary>
    Card Get(string id) => Plugin.All.Single(c => c.Id == id);

    [Fact]
    public void AwakeAppendsEachCurseCardOnceAfterTheEarlierCardsAndLogsTheWholeCount()
    {
        // The count of 102 is the earlier card plus the 101 added cards, so the logged number is
        // the whole list length.
        Assert.Equal("[Info   :TorbeFen] TorbeFen loaded (102 cards before game data)", Load());
        Assert.Same(earlier, Plugin.All[0]);
        var added = Plugin.All.Skip(1).ToList();
        Assert.Equal(101, added.Select(c => c.Id).Distinct().Count());
        Assert.All(added, c => Assert.True(c.Curse));
        var plague = added.Where(c => c.Id.StartsWith("p_")).ToList();
        Assert.Equal(13, plague.Count);
        Assert.All(plague, c => Assert.True(c.Plague));
        // There are 15 plague cards but only 13 with the p_ prefix, so two plague cards carry
        // other prefixes.
        Assert.Equal(15, added.Count(c => c.Plague));
        var dull = Get("c_dull");
        Assert.Equal((true, 3, -1, -1), (dull.Stack, dull.MaxStack, dull.ShovelForce, dull.KnifeForce));
        Assert.Equal((1, 0.1f), (Get("c_hp").EnemyHp, Get("c_dmg").EnemyDamage));
        var drain = Get("p_drain");
        Assert.Equal((2, 0.50f, -0.25f), (drain.MaxStack, drain.BatteryDrain, drain.StaminaRegen));
        Assert.Equal((0.30f, 0.20f), (Get("p_fury").EnemyDamage, Get("p_fury").EnemySight));
        Assert.Equal((3, 40), (Get("p_broke").MaxStack, Get("p_broke").CreditLoss));
        Assert.True(Get("p_dark").LightsOut && Get("p_nomap").MapOff && !Get("p_rot").Stack);
    }

    [Fact]
    public void EachFamilyAddsFiveTiersInOrderWithTheValueInTheDescriptionAndTheStatWritten()
    {
        Load();
        // Dropping the last character groups the tiers, for example "cf_stm3" becomes "cf_stm".
        // This works only while tiers stay single digits.
        var families = Plugin.All.Where(c => c.Id.StartsWith("cf_")).GroupBy(c => c.Id[..^1]).ToList();
        Assert.Equal(15, families.Count);
        // Joining the last characters in list order must give "12345", which checks the tier count
        // and the tier order together.
        Assert.All(families, f => Assert.Equal("12345", string.Concat(f.Select(c => c.Id[^1]))));
        var stamina = Get("cf_stm3");
        Assert.Equal(("스태미나 회복 -12%", -0.12f), (stamina.Desc, stamina.StaminaRegen));
        Assert.Equal((1, 1), (Get("cf_icp1").InsidePower, Get("cf_icp2").InsidePower));
        Assert.Equal(-130, Get("cf_fin5").Credits);
    }

    [Fact]
    public void EachWeatherGetsAStackingForecastAndThePlagueWeathersTheirOwnChance()
    {
        Load();
        foreach (var (weather, korean) in new[] { ("Rainy", "비"), ("Foggy", "안개"), ("DustClouds", "먼지구름"), ("Stormy", "폭풍"), ("Flooded", "홍수") })
        {
            var card = Get("w_" + weather);
            Assert.Equal((weather, 0.20f, true, 3, korean + " 예보"), (card.Weather, card.WeatherChance, card.Stack, card.MaxStack, card.Name));
        }
        var eclipsed = Get("w_Eclipsed");
        Assert.Equal(("Eclipsed", 0.35f, true, 2), (eclipsed.Weather, eclipsed.WeatherChance, eclipsed.Stack, eclipsed.MaxStack));
        var storm = Get("w_storm_p");
        Assert.Equal(("Stormy", 0.60f, false), (storm.Weather, storm.WeatherChance, storm.Stack));
    }

    [Fact]
    public void MimicIsAvailableOnlyWhileAnAssemblyNamedExactlyMirageIsLoaded()
    {
        Load();
        var available = Get("c_mimic").Available;
        Assert.False(available());
        // The delegate is asked again after each new assembly. A name that only starts with Mirage
        // must not count. An assembly cannot be unloaded, so Mirage stays loaded for the rest of
        // the run.
        AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("MirageCompat"), AssemblyBuilderAccess.Run);
        Assert.False(available());
        AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("Mirage"), AssemblyBuilderAccess.Run);
        Assert.True(available());
    }
}
