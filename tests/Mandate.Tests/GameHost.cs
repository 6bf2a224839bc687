using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;
using Mandate;
using Mandate.World;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mandate.Tests
{
    /// <summary>
    /// The game, started as Program.Main starts it, on a thread of its own that holds its graphics
    /// device: a test hands it its body.
    /// </summary>
    static class GameHost
    {
        /// <summary>
        /// Test bodies queue here. Only the game thread takes them, so every body runs on the
        /// thread that created the graphics device.
        /// </summary>
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        public static Game1 game;

        static GameHost()
        {
            Thread thread = new Thread(() =>
            {
                game = new Game1();
                // Program's private static field is set so that code reading Program.game finds
                // this instance.
                typeof(Program).GetField("game", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game);
                // The first frame runs before any body, so a body starts from the game as that
                // frame leaves it.
                game.RunOneFrame();
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            // Background, so the consumer loop, which never ends, does not keep the test process
            // alive.
            thread.IsBackground = true;
            thread.Start();
        }

        public static void run(Action body)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // Runs on the game thread. The exception is captured there and rethrown on the
                // caller's thread with its own stack. done is set in finally so that Wait returns
                // even when the body throws.
                work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                // The caller blocks until its body is over. With one consumer, bodies never
                // overlap.
                done.Wait();
            }
            if (error != null)
                error.Throw();
        }

        /// <summary>
        /// A new world for the character, as Begin on the Create Game screen makes it
        /// </summary>
        public static WorldManager newWorld(string character = "Qi-General-1")
        {
            // The singletons are erased first, so the new world never builds on factions, agents
            // or partitions left by an earlier test.
            FactionManager.eraseSingleton();
            AgentManager.eraseSingleton();
            PartitionManager.eraseSingleton();
            return new WorldManager(character);
        }

        /// <summary>
        /// Runs the body where the current culture is the named one, as on a machine set to it
        /// </summary>
        public static void inCulture(string name, Action body)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try
            {
                body();
            }
            finally
            {
                // Restored even when the body throws, so later tests run under the machine's
                // culture.
                CultureInfo.CurrentCulture = culture;
            }
        }

        public static T field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            // Walks up the base types because an Instance lookup does not return a base class's
            // private fields. A name no type declares ends in a NullReferenceException once
            // BaseType runs past object.
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) == null)
                type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }
    }
}
