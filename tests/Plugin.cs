using System;
using System.IO;
using UnityEngine;
using WelreRo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelreRo.Tests
{
    /// <summary>
    /// Starts the plug-in once for the whole run, the way the example starts it: the mod loader adds
    /// Launch to a GameObject, then the game boots. Its statics last for the process, as in the game.
    /// </summary>
    public static class Plugin
    {
        public static readonly GameObject Loader = new GameObject("BepInEx_Manager");

        static Plugin()
        {
            Loader.AddComponent<Launch>();
            GameWorld.Boot();
        }

        public static ModResourceLoader Start() => Launch.modResourceLoader;

        /// <summary>
        /// What the action printed, the plug-in's log lines among it.
        /// </summary>
        public static string Logs(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
