/*
 * Holds a static publish-subscribe registry that maps an event type to a list of callbacks.
 * Listeners register under a type, either through the generic overloads with typeof(T) or by
 * passing a Type with an Action<object>. Triggering that type invokes every callback registered
 * under it, in the order they were added. The registry is process-wide shared state, so callers
 * must stop listening, or call ClearEvents, to drop callbacks they no longer want.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Object = System.Object;

namespace CommonFramework.Runtime
{
    public static class EventCenter
    {
        /// <summary>
        /// Each key keeps its list even after all its callbacks are removed, and the same callback
        /// may be added twice and then runs twice per trigger.
        /// </summary>
        private static Dictionary<Type, List<Delegate>> eventList = new Dictionary<Type, List<Delegate>>();
        [Obfuscation(Exclude = true, Feature = "renaming")]
        public static void StartListenToEvent<T>(Action<T> callback)
        {
            if (eventList.ContainsKey(typeof(T)))
            {
                eventList[typeof(T)].Add(callback);
            }
            else
            {
                List<Delegate> callbackList = new List<Delegate>();
                callbackList.Add(callback);
                eventList.Add(typeof(T), callbackList);
            }
        }
        
        public static void StartListenToEvent(Action<Object> callback,Type type)
        {
            if (eventList.ContainsKey(type))
            {
                eventList[type].Add(callback);
            }
            else
            {
                List<Delegate> callbackList = new List<Delegate>();
                callbackList.Add(callback);
                eventList.Add(type, callbackList);
            }
        }
   
        [Obfuscation(Exclude = true, Feature = "renaming")]
        public static void StopListenToEvent<T>(Action<T> callback)
        {
            if (eventList.ContainsKey(typeof(T)))
            {
                // List.Remove drops only the first matching delegate, so a callback added twice
                // needs two stop calls.
                eventList[typeof(T)].Remove(callback);
            }
        }
        
        public static void StopListenToEvent(Action<Object> callback,Type type)
        {
            if (eventList.ContainsKey(type))
            {
                eventList[type].Remove(callback);
            }
        }

        [Obfuscation(Exclude = true, Feature = "renaming")]
        public static void TriggerEvent<T>(T args)
        {
            if (eventList.TryGetValue(typeof(T), out List<Delegate> callbackList))
            {
                // Iterating a copy lets a callback subscribe or unsubscribe during dispatch
                // without breaking the loop.
                foreach (var valueAction in callbackList.ToArray())
                {
                    (valueAction as Action<T>)(args);
                }
            }
        }
        
        [Obfuscation(Exclude = true, Feature = "renaming")]
        public static void TriggerEvent(Object args,Type type)
        {
            if (eventList.TryGetValue(type, out List<Delegate> callbackList))
            {
                foreach (var valueAction in callbackList.ToArray())
                {
                    // DynamicInvoke binds args at run time, so its type must fit the delegate's
                    // parameter or the call throws.
                    valueAction.DynamicInvoke(args);
                }
            }
        }
        
        public static void ClearEvents()
        {
            eventList.Clear();
        }
    }
}
