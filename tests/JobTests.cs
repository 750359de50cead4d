using HarmonyLib;
using OiiaCatWithNaughtyFeatures;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using Plugin = Oiia_Cat_Valuable_with_Oiia_Features.Oiia_Cat_Valuable_with_Oiia_Features;

public class JobTests
{
    readonly StringWriter console = new();

    public JobTests() => Console.SetOut(console);

    static OiiaCatTrap Load(params string[] shapes)
    {
        new GameObject().AddComponent<Plugin>();
        var trap = Plugin.Instance.OiiaCatTrapInstance;
        trap.gameObject.AddComponent<Rigidbody>();
        trap.OiiaCatRenderer = new SkinnedMeshRenderer { sharedMesh = new Mesh(shapes) };
        trap.LoopSound = new Sound();
        trap.OiiaCatTimer = new UnityEvent();
        return trap;
    }

    static void Frames(OiiaCatTrap trap, int count)
    {
        while (count-- > 0)
            trap.gameObject.Frame(1 / 60f);
    }

    static float Angle(OiiaCatTrap trap)
    {
        var rotation = trap.GetComponent<Rigidbody>().rotation;
        return 2 * MathF.Atan2(rotation.y, rotation.w) * 180 / MathF.PI;
    }

    static float Weight(OiiaCatTrap trap, int index) => trap.OiiaCatRenderer.GetBlendShapeWeight(index);

    static void Mark() { }

    [Fact]
    public void Load_DetachesHidesAttachesTrapAndPatchesUnderGuid()
    {
        var cat = new GameObject();
        cat.transform.parent = new Transform();
        var plugin = cat.AddComponent<Plugin>();
        Assert.Same(plugin, Plugin.Instance);
        Assert.Null(cat.transform.parent);
        Assert.Equal(HideFlags.HideAndDontSave, cat.hideFlags);
        Assert.Same(cat.GetComponent<OiiaCatTrap>(), plugin.OiiaCatTrapInstance);
        Assert.Contains("VelteRix.Oiia_Cat_Valuable_with_Oiia_Features v1.0 has loaded!", console.ToString());
        var harmony = plugin.Harmony;
        Assert.Equal("VelteRix.Oiia_Cat_Valuable_with_Oiia_Features", harmony.Id);
        plugin.Patch();
        Assert.Same(harmony, plugin.Harmony);
        harmony.Patch(AccessTools.Method(typeof(JobTests), nameof(Weight)), new HarmonyMethod(typeof(JobTests), nameof(Mark)));
        plugin.Unpatch();
        Assert.Empty(harmony.GetPatchedMethods());
    }

    [Fact]
    public void Setup_FindsShapeAndRigidbody_WarnsWithoutShapeAndGoesOn()
    {
        var found = Load("body.Other", "body.Muchkin1");
        var missing = Load("body.Other");
        found.trapStart = missing.trapStart = true;
        Frames(found, 1);
        Assert.DoesNotContain("not found", console.ToString());
        Frames(missing, 1);
        Assert.Contains("BlendShape 'body.Muchkin1' not found!", console.ToString());
        Assert.Equal(100, Weight(found, 1));
        Assert.Equal(0, Weight(missing, 0));
        Assert.Equal(30.67, Angle(missing), 0.01);
    }

    [Fact]
    public void Trigger_FiresTimerOnceAfterTouch()
    {
        var trap = Load("body.Muchkin1");
        int calls = 0;
        trap.OiiaCatTimer.AddListener(() => calls++);
        Frames(trap, 2);
        Assert.Equal(0, calls);
        trap.trapStart = true;
        Frames(trap, 5);
        Assert.Equal(1, calls);
        Assert.True(trap.trapTriggered && trap.trapActive);
    }

    [Fact]
    public void Play_SpinsOnceAFrameWeightsShapeAndLoopsFromNextFrame()
    {
        var trap = Load("body.Muchkin1");
        trap.trapStart = true;
        Frames(trap, 1);
        Assert.False(trap.LoopSound.playing);
        Frames(trap, 2);
        Assert.True(trap.enemyInvestigate && trap.LoopSound.playing);
        Assert.Equal(100, Weight(trap, 0));
        Assert.Equal(3 * 30.67, Angle(trap), 0.01);
    }

    [Fact]
    public void Stop_ClearsWeightThenStopsLoopAndSpin()
    {
        var trap = Load("body.Muchkin1");
        trap.trapStart = true;
        Frames(trap, 3);
        trap.TrapStop();
        Assert.False(trap.trapActive);
        Assert.Equal(0, Weight(trap, 0));
        var angle = Angle(trap);
        Frames(trap, 3);
        Assert.False(trap.LoopSound.playing);
        Assert.Equal(angle, Angle(trap));
    }
}
