/*
 * Checks that Intro hands over to Master after five seconds and that the example program plays its
 * input and skips malformed lines.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests {
    [Fact]
    public void IntroLoadsMasterAfterFiveSeconds() {
        Scenes.Load("Intro");
        // 245 frames must stay on Intro and 10 more must reach Master, bracketing five seconds.
        Scenes.Run(245);
        Assert.Equal("Intro", Application.loadedLevelName);
        Scenes.Run(10);
        Assert.Equal("Master", Application.loadedLevelName);
        Assert.True(GameObject.Find("Ferdinor") && GameObject.Find("Igor"));
    }

    [Fact]
    public void ExamplePlaysItsInputAndSkipsMalformedLines() {
        string input = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "../../../../example/input.txt"));
        TextReader keyboard = Console.In;
        // "- 1" runs one frame with no key, printing Intro without players; "bogus" has one word
        // and "D x" no frame count, so both are skipped.
        Console.SetIn(new StringReader("- 1\nbogus\nD x\n" + input));
        string[] lines;
        // Runs the program's top-level statements through the assembly's entry point with an empty
        // argument array.
        try { lines = Play.Output(() => typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] })).Split('\n'); }
        finally { Console.SetIn(keyboard); }
        Assert.StartsWith("Intro  Ferdinor -  Igor -", lines[0]);
        Assert.StartsWith("skipped", lines[1]);
        Assert.StartsWith("skipped", lines[2]);
        Assert.StartsWith("Master  Ferdinor (0.00, 3.00)  Igor (-8.00, 0.50)", lines[3]);
        Assert.Contains(lines, line => line.StartsWith("Master  Ferdinor (5.00, 3.00)  Igor (-8.00, 0.50)"));
        Assert.Contains(lines, line => line.StartsWith("Master") && line.EndsWith("Igor 1"));
    }
}
