// Stands in for the Unity engine's UnityEngine.SceneManagement: loads the scenes that the host holds.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // each scene's name and what builds its objects, as the editor holds them
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string name)
        {
            // Builds the scene at once, unlike Unity, which completes loading in the next frame.
            GameObject.scene.Clear();
            PlayerLoop.waiting.Clear();
            scenes[name]();
        }
    }
}
