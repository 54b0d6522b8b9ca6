using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace Dorrimex.Async
{
    /// <summary>
    /// Runs actions queued from any thread in its Update, on the main thread.
    /// </summary>
    public class UnityThread : MonoBehaviour
    {
        static ConcurrentQueue<Action> actions = new ConcurrentQueue<Action>();

        public static void ExecuteUpdate(Action action)
        {
            actions.Enqueue(action);
        }

        void Update()
        {
            while (actions.TryDequeue(out var action))
                action();
        }
    }
}
