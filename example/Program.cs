// The host's part: loads the plugin, fits its trap as the cat's prefab would, plays frames.
using OiiaCatWithNaughtyFeatures;
using UnityEngine;

public static class Host
{
    public static OiiaCatTrap Load(params string[] shapes)
    {
        var trap = new GameObject().AddComponent<Oiia_Cat_Valuable_with_Oiia_Features.Oiia_Cat_Valuable_with_Oiia_Features>().GetComponent<OiiaCatTrap>();
        trap.gameObject.AddComponent<Rigidbody>();
        // Each blend shape name gets its position in this list as its index, and a name not in the
        // list gives -1; the Setup test passes "body.Other" and expects a "not found" message for
        // "body.Muchkin1".
        trap.OiiaCatRenderer = new() { sharedMesh = new(shapes) };
        // The sound and the timer are set before any Frame call, so they already exist when the
        // trap's Start first runs.
        trap.LoopSound = new();
        trap.OiiaCatTimer = new();
        return trap;
    }

    /// <summary>
    /// A pure turn by θ about Y has Y = sin(θ/2) and W = cos(θ/2), so Atan2 gives θ/2 and 360/π
    /// turns that into θ in degrees; for θ = -90° that is -90, and adding 360 before the modulo
    /// gives 270, inside [0, 360).
    /// </summary>
    public static double Angle(OiiaCatTrap trap)
    {
        var rotation = trap.GetComponent<Rigidbody>().rotation.value;
        return (Math.Atan2(rotation.Y, rotation.W) * 360 / Math.PI + 360) % 360;
    }

    public static void Main(string[] args)
    {
        // With no arguments the mesh has one blend shape, "body.Muchkin1", at index 0, which is
        // the index the loop reads.
        var trap = Load(args.Length > 0 ? args : ["body.Muchkin1"]);
        int frame = 0, stopAt = -1;
        // When the timer fires, the stop is set 120 frames ahead, two seconds at 1/60 s a frame;
        // -1 is never reached by frame, so nothing stops before that.
        trap.OiiaCatTimer.AddListener(() => stopAt = frame + 120);
        for (var last = ""; frame < 180; frame++)
        {
            if (frame == 10)
                trap.trapStart = true;
            if (frame == stopAt)
                trap.TrapStop();
            trap.gameObject.Frame(1 / 60f);
            var state = $"weight {trap.OiiaCatRenderer.GetBlendShapeWeight(0)}, loop {trap.LoopSound.playing}, enemyInvestigate {trap.enemyInvestigate}";
            // The angle is not part of state, so it would print only on a state change; the frame
            // % 30 case samples it at least every half second.
            if (state != last || frame % 30 == 0)
                Console.WriteLine($"frame {frame}: y {Angle(trap):F1}, {state}");
            last = state;
        }
    }
}
