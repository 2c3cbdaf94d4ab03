/*
 * Keeps a stack of scene names and loads scenes through Unity's level loading, so the stack
 * mirrors navigation. Push adds and loads, replace swaps the top, pop returns to the entry below,
 * and the pop-to variants truncate to a given depth. The shared instance is created on first
 * access and seeded with the currently loaded scene as its root.
 */
using UnityEngine;
using System.Collections;

public class Director {
    private ArrayList m_scenes = new ArrayList();

    private static Director m_Instance = null;
    public static Director Instance {
        get {
            if (m_Instance == null)
            {
                m_Instance = new Director();
                if (m_Instance.m_scenes.Count == 0) {
                    // A freshly created list is empty, so the current scene becomes the root
                    // entry.
                    m_Instance.RunWithScene(Application.loadedLevelName);
                }
            }
            return m_Instance;
        }
    }

    public Director() {}

    public void RunWithScene(string scene) {
        // Only seeds an empty stack; later calls do nothing.
        if (m_scenes.Count == 0) {
            this.m_scenes.Add(scene);
        }
    }

    public void ReplaceScene(string scene, bool async = false) {
        m_scenes.RemoveAt (m_scenes.Count - 1);
        this.m_scenes.Add(scene);
        if (!async) {
            Application.LoadLevel (scene);
        } else {
            Application.LoadLevelAsync (scene);
        }
    }

    public void PushScene(string scene, bool async = false) {
        m_scenes.Add (scene);
        if (!async) {
            Application.LoadLevel (scene);
        } else {
            Application.LoadLevelAsync (scene);
        }
    }

    public void PopScene(bool async = false) {
        int idx = m_scenes.Count - 1;
        // Loads the entry below the top: for stack [A, B, C] it loads B and leaves [A, B].
        string scene = m_scenes [idx - 1] as string;
        m_scenes.RemoveAt (idx);
        if (!async) {
            Application.LoadLevel (scene);
        } else {
            Application.LoadLevelAsync (scene);
        }
    }

    public void PopToRootScene(bool async = false) {
        PopToSceneStackLevel (1, async);
    }

    public void PopToSceneStackLevel(int level, bool async = false) {
        // Level is a 1-based depth: with [A, B, C, D] and level 2, B is loaded and the stack
        // becomes [A, B].
        string scene = m_scenes [level - 1] as string;
        m_scenes.RemoveRange (level, m_scenes.Count - level);
        if (!async) {
            Application.LoadLevel (scene);
        } else {
            Application.LoadLevelAsync (scene);
        }
    }
}
