using System;
using System.Collections.Generic;

namespace SoulEngine
{
    /// <summary>
    /// Named events: a dispatch calls the listeners of that name whose argument types match.
    /// </summary>
    public static class EventControl
    {
        private static readonly List<(object owner, string name, Delegate action)> listeners = new List<(object, string, Delegate)>();

        public static void AddListener<T>(object owner, string name, Action<T> action) => listeners.Add((owner, name, action));
        public static void AddListener<T1, T2>(object owner, string name, Action<T1, T2> action) => listeners.Add((owner, name, action));
        public static void RemoveListener(object owner) => listeners.RemoveAll(l => l.owner == owner);

        public static void Dispatch(object sender, string name) => Call<Action>(name, a => a());
        public static void Dispatch<T>(object sender, string name, T arg) => Call<Action<T>>(name, a => a(arg));
        public static void Dispatch<T1, T2>(object sender, string name, T1 arg1, T2 arg2) => Call<Action<T1, T2>>(name, a => a(arg1, arg2));

        // Works on a copy, and skips listeners removed meanwhile, so a listener may remove itself or others.
        private static void Call<TAction>(string name, Action<TAction> call)
        {
            foreach (var listener in listeners.ToArray())
            {
                if (listener.name == name && listener.action is TAction action && listeners.Contains(listener)) call(action);
            }
        }
    }
}
