/*
 * Replacement for the renlelio.gift plug-in, which owns the shared card list and cannot be had
 * here: Card with the members CursePlugin sets, the list itself, and Family, which builds the
 * tier cards of one family. It adds no cards of its own.
 */
using System;
using System.Collections.Generic;

namespace RENLELIO.Gift;

/// <summary>One card the game can offer; a curse when Curse is set.</summary>
public class Card
{
    public string Id, Category, Name, Desc, Weather;
    public bool Curse, Plague, Stack, Mimic, LightsOut, MapOff;
    public int MaxStack, EnemyHp, ShovelForce, KnifeForce, InsidePower, OutsidePower, Credits, CreditLoss;
    public float EnemyDamage, EnemySpeed, EnemySight, BatteryDrain, StaminaRegen, Sell, Quota, TimeSpeed,
        ScrapValue, ScrapAmount, Jump, Speed, FallDamage, Climb, DamageTaken, WeatherChance;
    /// <summary>Asked each time the card could be offered; null means always.</summary>
    public Func<bool> Available;
}

public static class Plugin
{
    /// <summary>Every card registered so far, in order; other plug-ins append to it.</summary>
    public static List<Card> All { get; } = new();

    /// <summary>
    /// Appends one curse card a value, tier 1 first: id + tier, name + " " + tier, desc with {0}
    /// filled by the value, and set writes the value onto the card.
    /// </summary>
    public static void Family(string id, string category, string name, string desc, float[] values, Action<Card, float> set)
    {
        for (var t = 1; t <= values.Length; t++)
        {
            var card = new Card { Id = id + t, Category = category, Name = name + " " + t,
                Desc = string.Format(desc, values[t - 1]), Curse = true };
            set(card, values[t - 1]);
            All.Add(card);
        }
    }
}
