// Plays the engine's part for the game's scenes: builds Intro, Master and End in code from the game's scripts, as the scene
// files would lay them out, and runs their frames, loading the level that a script asks for.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes {
    public static void Load(string level) {
        Engine.Clear();
        Application.levelToLoad = null;
        Application.loadedLevelName = level;
        if (level != "Master") {
            Make(level, 0, 0).AddComponent<IntroFin>();
            return;
        }

        // Made first, so that its Start finds the players before the other scripts read them (the script execution order).
        Make("GameSystem", 0, 0).AddComponent<GameSystem>();

        Transform orb = Prefab("Orb").transform;
        GameObject death = Prefab("DeathAnimation");
        death.AddComponent<Rigidbody2D>();

        Box(Make("Floor", -3.5f, -0.5f), 19, 1, false);
        Box(Make("Floor", 11, -0.5f), 4, 1, false);
        Box(Make("Wall", -12.5f, 5), 1, 10, false);
        Box(Make("Wall", 12.5f, 5), 1, 10, false);
        Box(Make("Pit", 7.5f, -3), 3, 2, true).gameObject.AddComponent<FallLoose>();
        Make("StartPoint", -8, 0.5f);

        GameObject ferdinor = Make("Ferdinor", 0, 3);
        ferdinor.AddComponent<Mastermind>();
        Box(ferdinor, 1, 1, false);
        Anchor(ferdinor, orb);

        GameObject igor = Make("Igor", -8, 0.5f);
        Plateformer plateformer = igor.AddComponent<Plateformer>();
        // The defaults (jump 150, acceleration and deceleration 1, top speed 50) would send Igor out of the level: these let him run, stop and land in it.
        plateformer.jumpForce = 2;
        plateformer.acceleration = plateformer.deceleration = 10;
        plateformer.maximumRunSpeed = 5;
        plateformer.deathAnimation = death.transform;
        igor.AddComponent<Rigidbody>();
        Box(igor, 1, 1, false);
        igor.AddComponent<Animator>();
        Anchor(igor, orb);
        GameObject attack = Make("AttackTrigger", 0, 0, igor);
        attack.AddComponent<Attack>();
        Box(attack, 3, 2, true).enabled = false;
        Box(Make("CrushTrigger", 0, 0, igor), 1.2f, 1.2f, true).gameObject.AddComponent<CrushCollider>();

        SoundPlayer sound = Make("SoundManager", 0, 0).AddComponent<SoundPlayer>();
        Clips(sound.lstClipRythmic, "rhythm", 5);
        Clips(sound.lstClipMelodyTurc, "turkish melody", 3);
        Clips(sound.lstClipMelodyDisco, "disco melody", 3);
        Clips(sound.lstClipSoundEffect, "effect", 18);

        GameObject view = Make("Main Camera", 0, 12);
        view.AddComponent<Camera>();
        view.AddComponent<CameraController>();
        GameObject background = Make("Background", 0, 0);
        background.AddComponent<Renderer>();
        background.AddComponent<BackgroundLoop>();

        Block(-4, 3.5f, 0, -3);
        Block(0, 3, 6, 0);
        Block(5, 3, 0, 2);
        Block(-3, 6, 2, 0);
        foreach (float x in new float[] { -6, 2, 4 }) Box(Make("Orb", x, 0.5f), 0.5f, 0.5f, true).gameObject.AddComponent<OrbCollectible>();
    }

    // Runs the frames with these keys held, and loads the level that a script asks for after the frame that asked.
    public static void Run(int frames, params KeyCode[] keys) {
        Input.keys.Clear();
        Input.keys.UnionWith(keys);
        for (int i = 0; i < frames; i++) {
            Engine.Frame();
            if (Application.levelToLoad != null) Load(Application.levelToLoad);
        }
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null) {
        GameObject made = new GameObject(name);
        if (parent) made.transform.parent = parent.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    // A prefab is an asset, not a scene object: only its clones run.
    static GameObject Prefab(string name) {
        GameObject prefab = new GameObject(name);
        Engine.objects.Remove(prefab);
        return prefab;
    }

    static Collider Box(GameObject target, float width, float height, bool trigger) {
        Collider box = target.AddComponent<Collider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return box;
    }

    static void Anchor(GameObject player, Transform orb) {
        SpinningAnchor anchor = Make("SpinningAnchor", 0, 0, player).AddComponent<SpinningAnchor>();
        anchor.m_instance = orb;
        anchor.m_spinningSpeed = 90; // the default, 0, leaves the orbs still
    }

    static void Block(float x, float y, float moveX, float moveY) {
        GameObject parent = Make("ParentBlock", x, y);
        parent.AddComponent<ParentBlock>();
        parent.AddComponent<Rigidbody>();
        Box(parent, 2, 1, false);
        Make("Block", 0, 0, parent).AddComponent<Block>().movementVector = new Vector2(moveX, moveY);
    }

    static void Clips(List<AudioClip> clips, string name, int count) {
        for (int i = 0; i < count; i++) clips.Add(new AudioClip { name = name + " " + i });
    }
}
