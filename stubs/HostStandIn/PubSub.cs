// Stand-in for the host program's message channels between its modules.
using System;
using System.Collections.Generic;

namespace VAIOCareToolkit.PubSub
{
    public enum DispatchThread
    {
        CallerThread
    }

    /// <summary>
    /// The message that opens a page of the advanced tools; EventTarget names it.
    /// </summary>
    public class AdvancedToolsXME
    {
        public string EventTarget { get; set; }
    }

    /// <summary>
    /// One channel per message type: every subscriber gets every message published on it.
    /// </summary>
    public static class CrossModuleCommunication<T>
    {
        private static readonly List<Action<object>> _subscribers = new List<Action<object>>();

        public static void Subscribe(Action<object> handler, DispatchThread thread)
        {
            _subscribers.Add(handler);
        }

        /// <summary>
        /// Calls each subscriber on the caller's thread, in the order they subscribed.
        /// </summary>
        public static void Publish(T message)
        {
            foreach (Action<object> handler in _subscribers.ToArray())
            {
                handler(message);
            }
        }
    }
}
