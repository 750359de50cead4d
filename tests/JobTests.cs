/*
 * xUnit tests build the trap with Host.Load, play it in 1/60 s frames through GameObject.Frame and
 * read the console output that the constructor captures. Touched sets trapStart before its first
 * frame, and Frames plays more frames on an existing trap. Each test then checks what the trap
 * shows after a known frame count: the blend shape weight, the loop sound, the investigation flag,
 * the angle from Host.Angle and the timer calls.
 */
using HarmonyLib;
using OiiaCatWithNaughtyFeatures;
using UnityEngine;
using Xunit;

public class JobTests
{
    readonly StringWriter log = new();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test reads only its own log; tests in
    /// one class run one at a time, so the shared Console writer is not swapped mid-test.
    /// </summary>
    public JobTests() => Console.SetOut(log);

    static OiiaCatTrap Touched(int frames, string shape = "body.Muchkin1")
    {
        var trap = Host.Load(shape);
        trap.trapStart = true;
        return Frames(trap, frames);
    }

    static OiiaCatTrap Frames(OiiaCatTrap trap, int count)
    {
        while (count-- > 0)
            trap.gameObject.Frame(1 / 60f);
        return trap;
    }

    /// <summary>
    /// Empty on purpose: Load patches it with itself as prefix, so Unpatch has a patch to remove.
    /// </summary>
    static void Mark() { }

    [Fact]
    public void Load()
    {
        var cat = new GameObject { transform = { parent = new() } };
        var plugin = cat.AddComponent<Oiia_Cat_Valuable_with_Oiia_Features.Oiia_Cat_Valuable_with_Oiia_Features>();
        Assert.True(cat.transform.parent == null && cat.hideFlags == HideFlags.HideAndDontSave && cat.GetComponent<OiiaCatTrap>() == plugin.OiiaCatTrapInstance);
        Assert.Contains("VelteRix.Oiia_Cat_Valuable_with_Oiia_Features v1.0 has loaded!", log.ToString());
        var harmony = plugin.Harmony;
        plugin.Patch();
        Assert.True(harmony == plugin.Harmony && harmony.Id == plugin.Info.Metadata.GUID);
        var mark = AccessTools.Method(typeof(JobTests), nameof(Mark));
        harmony.Patch(mark, new(mark));
        plugin.Unpatch();
        Assert.Empty(harmony.GetPatchedMethods());
    }

    [Fact]
    public void Setup()
    {
        Assert.True(Touched(2, "body.Other").LoopSound.playing);
        Assert.Contains("BlendShape 'body.Muchkin1' not found!", log.ToString());
    }

    [Fact]
    public void Trigger()
    {
        var trap = Touched(0);
        int calls = 0;
        trap.OiiaCatTimer.AddListener(() => calls++);
        Frames(trap, 5);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void Play()
    {
        var trap = Touched(1);
        Assert.False(trap.LoopSound.playing);
        Frames(trap, 2);
        Assert.True(trap.enemyInvestigate && trap.LoopSound.playing && trap.OiiaCatRenderer.GetBlendShapeWeight(0) == 100);
        // After three frames in all, the expected angle is 3 × 30.67 = 92.01 degrees, within 0.01.
        Assert.Equal(3 * 30.67, Host.Angle(trap), 0.01);
        trap = Touched(0);
        // With no renderer, the frames and TrapStop must still run without throwing; the test has
        // no assertion after this, so an exception is the only way it fails.
        trap.OiiaCatRenderer = null;
        Frames(trap, 2).TrapStop();
    }

    [Fact]
    public void Stop()
    {
        var trap = Touched(3);
        trap.TrapStop();
        Assert.Equal(0, trap.OiiaCatRenderer.GetBlendShapeWeight(0));
        var angle = Host.Angle(trap);
        Frames(trap, 2);
        Assert.False(trap.LoopSound.playing);
        Assert.Equal(angle, Host.Angle(trap));
    }
}
