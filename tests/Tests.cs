using System;
using System.IO;
using ScriptHost;
using ThunderHawk;
using Xunit;

// The stand-in host's world is shared by all the tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
    /// <summary>
    /// The weapon value under which a shot is expected to strike lightning; the "Weapon 5" case
    /// prints nothing.
    /// </summary>
    const string Trigger = "Weapon -1511427369";
    const string Ragdoll = "SET_PED_TO_RAGDOLL 1 1500 1500 True True True True";
    /// <summary>
    /// Differs from Ragdoll only in its third argument, 4000 instead of 1500, which the on-horse
    /// cases expect.
    /// </summary>
    const string HorseRagdoll = "SET_PED_TO_RAGDOLL 1 1500 4000 True True True True";

    // Feeds the lines to the host's line loop with the script's assembly loaded; returns what it printed.
    static string Run(Type script, params string[] lines)
    {
        var output = new StringWriter();
        Host.Run(new[] { script.Assembly.Location }, new StringReader(string.Join("\n", lines)), output);
        // Trim drops the line break after the last WriteLine, so one-line expectations match.
        return output.ToString().Trim();
    }

    [Fact]
    public void ShotStrikesLightning() =>
        Assert.Equal("FORCE_LIGHTNING_FLASH_AT_COORDS 10 5 0", Run(typeof(Client), Trigger, "LastWeaponImpact 10 5 0"));

    /// <summary>
    /// An impact at 0.5 0.5 0 or at 300 0 0 prints nothing, and the extra tick in the last case
    /// shows the strike is not repeated.
    /// </summary>
    [Theory]
    [InlineData("", "Weapon 5", "LastWeaponImpact 30 5 1")]
    [InlineData("", Trigger, "LastWeaponImpact 0.5 0.5 0")]
    [InlineData("", Trigger, "LastWeaponImpact 300 0 0")]
    [InlineData("FORCE_LIGHTNING_FLASH_AT_COORDS 10 5 0", Trigger, "LastWeaponImpact 10 5 0", "tick")]
    public void LightningRules(string printed, params string[] lines) => Assert.Equal(printed, Run(typeof(Client), lines));

    [Fact]
    public void RKeyRagdollsInAir() => Assert.Equal(Ragdoll, Run(typeof(RDR2.Main), "IsInAir true", "down R"));

    /// <summary>
    /// "pad A, B" parses as both flags, as does "R, Control" for keys.
    /// </summary>
    [Theory]
    [InlineData("", "IsRagdoll true", "IsVaulting true", "down R")]
    [InlineData("", "down R")]
    [InlineData("", "IsOnHorse true", "down R")]
    [InlineData(HorseRagdoll, "IsOnHorse true", "down R", "down E")]
    [InlineData(Ragdoll, "IsVaulting true", "pad B")]
    [InlineData("", "IsOnHorse true", "pad B")]
    [InlineData(HorseRagdoll, "IsOnHorse true", "pad A, B")]
    [InlineData(Ragdoll, "IsInAir true", "down R", "up R", "IsRagdoll false")]
    public void RagdollRules(string printed, params string[] lines) => Assert.Equal(printed, Run(typeof(RDR2.Main), lines));

    /// <summary>
    /// Control+R prints the Off subtitle, after which the ragdoll call passes False flags; a second
    /// Control+R prints On.
    /// </summary>
    [Fact]
    public void CtrlRSwitchesEuphoria() => Assert.Equal(
        "subtitle: Euphoria Physics Off\nSET_PED_TO_RAGDOLL 1 1500 1500 False False False False\nsubtitle: Euphoria Physics On\n" + Ragdoll,
        Run(typeof(RDR2.Main), "down R, Control", "up R", "IsInAir true", "down R", "up R", "IsRagdoll false", "down R, Control"));
}
