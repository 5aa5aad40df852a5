/*
 * Registers penalty cards in the shared Plugin.All list when the plugin starts. Awake runs once
 * and only appends: it adds fixed Card objects directly, adds tiered card families through
 * Plugin.Family, builds one weather card per weather name in a loop, and adds one card that
 * carries an Available check. The list belongs to the dependency plugin, so that plugin must be
 * loaded before Awake runs. It ends by logging how many cards the list holds.
 */
using System;
using System.Linq;
using BepInEx;
using RENLELIO.Gift;

namespace RENLELIO.Curse;

/// <summary>
/// The hard BepInDependency makes BepInEx load the plugin that owns Plugin.All and Card first, and
/// skip this plugin if that one is missing.
/// </summary>
[BepInPlugin("renlelio.curse", "TorbeFen", "1.0.0")]
[BepInDependency("renlelio.gift")]
public class CursePlugin : BaseUnityPlugin
{
    /// <summary>
    /// Unity calls Awake once when the component is created, so every card here is added a single
    /// time per game session.
    /// </summary>
    void Awake()
    {
        // ---- 몬스터/NPC
        Plugin.All.AddRange(new[]
        {
            new Card{Id="c_hp", Curse=true, Stack=true, Category="적", Name="질긴 가죽", Desc="적 체력 +1", EnemyHp=1},
            new Card{Id="c_dmg", Curse=true, Stack=true, Category="적", Name="군비 경쟁", Desc="적 피해량 +10%", EnemyDamage=0.1f},
            new Card{Id="c_spd", Curse=true, Stack=true, Category="적", Name="성급한 사냥", Desc="적 이동 속도 +5%", EnemySpeed=0.05f},
            new Card{Id="c_sight", Curse=true, Stack=true, Category="시야", Name="날 선 감각", Desc="적 감지 범위 +10%", EnemySight=0.1f},
            new Card{Id="c_dull", Curse=true, Stack=true, MaxStack=3, Category="무기", Name="무딘 날", Desc="삽·표지판·식칼 피해 -1 (최소 1)", ShovelForce=-1, KnifeForce=-1},
        });

        // 러너 스탯
        Plugin.Family("cf_bat", "장비", "깨진 전지", "배터리 소모 +{0}%", new[]{5f,8f,12f,18f,25f}, (c,v)=>c.BatteryDrain=v/100);
        // Each Family call passes an id prefix, a category, a name, a description with a {0} slot,
        // five ascending values and a setter that writes one value onto a card. The setter turns a
        // percent into a fraction, so 12 becomes StaminaRegen = -0.12. The minus sign marks a stat
        // that is reduced.
        Plugin.Family("cf_stm", "생존", "무거운 공기", "스태미나 회복 -{0}%", new[]{5f,8f,12f,18f,25f}, (c,v)=>c.StaminaRegen=-v/100);
        // Sell steps are kept small, 2 to 8 percent, so the largest value sets Sell to -0.08.
        Plugin.Family("cf_sel", "경제", "헐값", "회사 매입가 -{0}%", new[]{2f,3f,4f,6f,8f}, (c,v)=>c.Sell=-v/100);
        // A positive fraction raises the quota, for example 15 gives Quota = 0.15.
        Plugin.Family("cf_quo", "할당량", "탐욕의 대가", "현재 할당량 +{0}%", new[]{3f,5f,8f,11f,15f}, (c,v)=>c.Quota=v/100);
        // Power values are counts, not percents, so the setter casts instead of dividing: 2f
        // becomes InsidePower = 2. The value 1 appears twice, so the first two steps give the same
        // increase.
        Plugin.Family("cf_icp", "몬스터", "불길한 정적", "실내 몬스터 한도 +{0}", new[]{1f,1f,2f,2f,3f}, (c,v)=>c.InsidePower=(int)v);
        // Like the indoor family, 3f gives OutsidePower = 3.
        Plugin.Family("cf_ocp", "몬스터", "밤의 손님", "실외 몬스터 한도 +{0}", new[]{1f,1f,2f,2f,3f}, (c,v)=>c.OutsidePower=(int)v);
        // A positive TimeSpeed means a faster day, for example 8 gives 0.08.
        Plugin.Family("cf_tim", "시간", "짧은 하루", "행성의 하루가 {0}% 빠르게 흐름", new[]{3f,5f,8f,11f,15f}, (c,v)=>c.TimeSpeed=v/100);

        // 고철/경제
        Plugin.Family("cf_val", "고철", "녹슨 수확", "고철 가치 -{0}%", new[]{2f,4f,6f,8f,11f}, (c,v)=>c.ScrapValue=-v/100);
        // A value of 15 sets ScrapAmount to -0.15, the same field the harsher p_barren card sets
        // to -0.25.
        Plugin.Family("cf_amt", "고철", "털린 시설", "시설 안 고철 수 -{0}%", new[]{3f,5f,8f,11f,15f}, (c,v)=>c.ScrapAmount=-v/100);
        // Credits holds a flat amount, so 130 sets Credits = -130 with no division.
        Plugin.Family("cf_fin", "경제", "벌금 고지서", "크레딧 -{0}", new[]{25f,40f,60f,90f,130f}, (c,v)=>c.Credits=-(int)v);

        // 러너 신체
        Plugin.Family("cf_jmp", "이동", "무거운 다리", "점프력 -{0}%", new[]{3f,5f,8f,11f,15f}, (c,v)=>c.Jump=-v/100f);
        // The 100f divisor keeps the result a float, so 4 gives Speed = -0.04.
        Plugin.Family("cf_spd", "이동", "굳은 관절", "이동 속도 -{0}%", new[]{2f,3f,4f,6f,8f}, (c,v)=>c.Speed=-v/100f);
        // Fall damage rises, so the sign stays positive: 45 gives FallDamage = 0.45.
        Plugin.Family("cf_fal", "생존", "약한 발목", "낙하 피해 +{0}%", new[]{10f,20f,30f,45f,60f}, (c,v)=>c.FallDamage=v/100f);
        // The top value of 30 sets Climb to -0.30.
        Plugin.Family("cf_clb", "이동", "미끄러운 손", "사다리 오르는 속도 -{0}%", new[]{5f,10f,15f,20f,30f}, (c,v)=>c.Climb=-v/100f);
        // DamageTaken at 15 becomes 0.15, the same field that p_frail sets to 0.30.
        Plugin.Family("cf_arm", "생존", "유리 몸", "받는 피해 +{0}%", new[]{3f,5f,8f,11f,15f}, (c,v)=>c.DamageTaken=v/100f);

        // Available is a delegate, so the assembly scan runs each time it is called, not here. It
        // returns true only when a loaded assembly has exactly the given name.
        Plugin.All.Add(new Card { Id = "c_mimic", Curse = true, Category = "몬스터", Name = "장산범",
            Desc = "가면 쓴 적이 동료의 목소리와 말투를 흉내 냄", Mimic = true,
            Available = () => AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "Mirage") });

        // 날씨 강제 (확률 +20%, 다회 — 피하기 어려운 저주)
        foreach (var (w, k) in new[] { ("Rainy","비"), ("Foggy","안개"), ("DustClouds","먼지구름"), ("Stormy","폭풍"), ("Flooded","홍수") })
            Plugin.All.Add(new Card { Id = "w_" + w, Curse = true, Stack = true, MaxStack = 3, Category = "날씨",
                Name = k + " 예보", Desc = "모든 행성에 " + k + "이(가) 올 확률 +20%",
                Weather = w, WeatherChance = 0.20f });

        // ---- 역병 (Plague): 형벌급. 고르면 다음 저주 선택을 면제해 준다.
        Plugin.All.Add(new Card { Id = "w_Eclipsed", Curse = true, Plague = true, Stack = true, MaxStack = 2,
            Category = "날씨", Name = "일식의 시대", Desc = "모든 행성에 일식이 올 확률 +35%\n다음 저주 선택 면제",
            Weather = "Eclipsed", WeatherChance = 0.35f });
        // This card uses the same Stormy weather as w_Stormy but has its own id and a 0.60 chance.
        // It sets no Stack flag.
        Plugin.All.Add(new Card { Id = "w_storm_p", Curse = true, Plague = true,
            Category = "날씨", Name = "끝없는 뇌우", Desc = "모든 행성에 폭풍이 올 확률 +60%\n다음 저주 선택 면제",
            Weather = "Stormy", WeatherChance = 0.60f });
        // Every card in this block sets Plague, and the stacking ones give their own MaxStack
        // where it is set.
        Plugin.All.AddRange(new[]
        {
            new Card{Id="p_dark", Curse=true, Plague=true, Category="시야", Name="불 좀 꺼줄래", Desc="시설 전원이 꺼진 채 시작하고 다시 켤 수 없음\n다음 저주 선택 면제", LightsOut=true},
            new Card{Id="p_nomap", Curse=true, Plague=true, Category="시야", Name="지워진 발자취", Desc="함선 레이더 지도가 꺼져 지나온 길도 보이지 않음\n다음 저주 선택 면제", MapOff=true},
            new Card{Id="p_dusk", Curse=true, Plague=true, Stack=true, MaxStack=2, Category="시간", Name="저무는 태양", Desc="행성의 하루가 25% 빠르게 흐름\n다음 저주 선택 면제", TimeSpeed=0.25f},
            new Card{Id="p_barren", Curse=true, Plague=true, Stack=true, MaxStack=2, Category="고철", Name="황폐한 시설", Desc="시설 안 고철 수 -25%\n다음 저주 선택 면제", ScrapAmount=-0.25f},
            new Card{Id="p_hunt", Curse=true, Plague=true, Stack=true, MaxStack=3, Category="몬스터", Name="사냥꾼의 밤", Desc="실외 몬스터 한도 +6\n다음 저주 선택 면제", OutsidePower=6},
            new Card{Id="p_fury", Curse=true, Plague=true, Stack=true, Category="적", Name="광기의 군세", Desc="적 피해량 +30%\n적 감지 범위 +20%\n다음 저주 선택 면제", EnemyDamage=0.30f, EnemySight=0.20f},
            new Card{Id="p_assault", Curse=true, Plague=true, Stack=true, MaxStack=3, Category="몬스터", Name="쉴 틈 없는 공세", Desc="실내 몬스터 한도 +6\n다음 저주 선택 면제", InsidePower=6},
            new Card{Id="p_dilate", Curse=true, Plague=true, Stack=true, Category="적", Name="시간 팽창", Desc="적 이동 속도 +15%\n다음 저주 선택 면제", EnemySpeed=0.15f},
            new Card{Id="p_unyield", Curse=true, Plague=true, Stack=true, Category="적", Name="악마의 불굴", Desc="적 체력 +3\n다음 저주 선택 면제", EnemyHp=3},
            new Card{Id="p_broke", Curse=true, Plague=true, Stack=true, MaxStack=3, Category="경제", Name="맨땅 러너", Desc="착륙할 때마다 크레딧 -40\n다음 저주 선택 면제", CreditLoss=40},
            new Card{Id="p_rot", Curse=true, Plague=true, Category="할당량", Name="부패한 장부", Desc="현재 할당량 +25%\n다음 저주 선택 면제", Quota=0.25f},
            new Card{Id="p_frail", Curse=true, Plague=true, Stack=true, MaxStack=2, Category="생존", Name="썩은 뼈", Desc="받는 피해 +30%\n다음 저주 선택 면제", DamageTaken=0.30f},
            new Card{Id="p_drain", Curse=true, Plague=true, Stack=true, MaxStack=2, Category="장비", Name="검은 누수", Desc="배터리 소모 +50%\n스태미나 회복 -25%\n다음 저주 선택 면제", BatteryDrain=0.50f, StaminaRegen=-0.25f},
        });
        // The count covers every card in Plugin.All at this point, including those added earlier
        // by the dependency.
        Logger.LogInfo($"TorbeFen loaded ({Plugin.All.Count} cards before game data)");
    }
}
