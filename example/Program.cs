// Starts the game on Intro and plays it from standard input: each line names the keys held together (or - for none) and a
// number of frames, such as "RightArrow UpArrow 30". After each line it prints the level, both players' positions and the scores.
using System;
using System.Linq;
using UnityEngine;

Scenes.Load("Intro");
for (string line; (line = Console.ReadLine()) != null;) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string[] keys = words.SkipLast(1).Where(word => word != "-").ToArray();
    if (words.Length < 2 || !int.TryParse(words[^1], out int frames) || frames < 0 || !keys.All(key => Enum.TryParse(key, out KeyCode code) && Enum.IsDefined(code))) {
        Console.WriteLine("skipped, not of the form 'Key Key... frames' or '- frames': " + line);
        continue;
    }
    Scenes.Run(frames, keys.Select(Enum.Parse<KeyCode>).ToArray());
    Console.WriteLine($"{Application.loadedLevelName}  Ferdinor {Where("Ferdinor")}  Igor {Where("Igor")}  score Ferdinor {GameSystem.scoreFerdinor} Igor {GameSystem.scoreIgor}");
}

static string Where(string name) {
    GameObject player = GameObject.Find(name);
    return player ? $"({player.transform.position.x:F2}, {player.transform.position.y:F2})" : "-";
}
