/*
 * Helpers shared by the tests: load Master, find an anchor or a block, check a position, capture
 * console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
    public static GameObject Master() {
        Scenes.Load("Master");
        // Runs one frame before returning, so tests begin after the scene's first frame.
        Scenes.Run(1);
        return GameObject.Find("Igor");
    }

    public static SpinningAnchor Anchor(string player) {
        return GameObject.Find(player).transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>();
    }

    public static Transform Block(int index) {
        // The tests count on this order matching the order in which Scenes.Load made the blocks.
        return ((ParentBlock)UnityEngine.Object.FindObjectsOfType(typeof(ParentBlock))[index]).transform;
    }

    public static void At(float x, float y, Transform t) {
        Assert.Equal(x, t.position.x, 2);
        Assert.Equal(y, t.position.y, 2);
    }

    public static string Output(Action play) {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { play(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
