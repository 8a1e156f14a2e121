/*
 * A global publish-subscribe hub keyed by event name, with callbacks of zero to three arguments.
 * AddListener wraps an Action in a typed Listener and stores it in one shared static list per
 * name. Notify copies that list, casts each entry back to the listener type that matches its own
 * argument count, and invokes it, discarding any exception. Entries are cast by the arity and type
 * arguments of the call, so every registration and notification for one name has to use the same
 * callback signature.
 */
using System;
using System.Collections.Generic;
public class EventDispatcher
{
    /// <summary>
    /// Shared by every caller for the life of the program, and names are never removed, even when
    /// their list is empty.
    /// </summary>
    static Dictionary<string, List<IListener>> s_Listeners = new Dictionary<string, List<IListener>>();

    /// <summary>
    /// A common base that lets listeners of every arity sit in one list; it has no members, so
    /// callers must cast to the concrete type.
    /// </summary>
    public abstract class IListener { }
    public class Listener : IListener
    {
        public System.Action Cb;
        public Listener(System.Action cb)
        {
            Cb = cb;
        }

        public void Execute()
        {
            Cb?.Invoke();
        }
    }

    public class Listener<T> : IListener
    {
        public System.Action<T> Cb;
        public Listener(System.Action<T> cb)
        {
            Cb = cb;
        }

        public void Execute(T arg)
        {
            Cb?.Invoke(arg);
        }
    }

    public class Listener<T1, T2> : IListener
    {
        public System.Action<T1, T2> Cb;
        public Listener(System.Action<T1, T2> cb)
        {
            Cb = cb;
        }

        public void Execute(T1 arg1, T2 arg2)
        {
            Cb?.Invoke(arg1, arg2);
        }
    }

    public class Listener<T1, T2, T3> : IListener
    {
        public System.Action<T1, T2, T3> Cb;
        public Listener(System.Action<T1, T2, T3> cb)
        {
            Cb = cb;
        }

        public void Execute(T1 arg1, T2 arg2, T3 arg3)
        {
            Cb?.Invoke(arg1, arg2, arg3);
        }
    }

    /// <summary>
    /// During the duplicate check every existing entry under the name is cast to Listener, so the
    /// name must not already hold listeners of another arity.
    /// </summary>
    public static void AddListener(string eventName, System.Action action)
    {
        List<IListener> listeners;
        // The duplicate check uses delegate equality, which matches the same method on the same
        // target, so a capturing lambda that is created anew counts as a different callback and is
        // added again.
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (((Listener)listeners[i]).Cb == action)
                    return;
            }
        }
        else
        {
            listeners = new List<IListener>();
            s_Listeners.Add(eventName, listeners);
        }

        var listener = new Listener(action);
        listeners.Add(listener);
    }

    public static void RemoveListener(string eventName, System.Action action)
    {
        List<IListener> listeners;
        // Removes only the first matching entry, and an unknown name or callback is ignored;
        // passing the same method group again works because it builds an equal delegate.
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (((Listener)listeners[i]).Cb == action)
                {
                    listeners.RemoveAt(i);
                    break;
                }
            }
        }
    }

    public static void Notify(string eventName)
    {
        List<IListener> listeners;
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            // A copy, so a listener that removes itself does not make the loop skip the next one.
            listeners = new List<IListener>(listeners);
            for (int i = 0; i < listeners.Count; i++)
            {
                // Each callback runs inside its own try, so a listener that throws neither stops
                // the rest nor reaches the caller, and the exception is dropped without being
                // logged.
                try
                {
                    ((Listener)listeners[i]).Execute();
                }
                catch (Exception)
                {

                }
            }
        }
    }

    /// <summary>
    /// Works like the parameterless overload but stores a Listener&lt;T&gt;, so T must match the T
    /// that Notify&lt;T&gt; uses for this name.
    /// </summary>
    public static void AddListener<T>(string eventName, System.Action<T> action)
    {
        List<IListener> listeners;
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (((Listener<T>)listeners[i]).Cb == action)
                    return;
            }
        }
        else
        {
            listeners = new List<IListener>();
            s_Listeners.Add(eventName, listeners);
        }

        var listener = new Listener<T>(action);
        listeners.Add(listener);
    }

    public static void RemoveListener<T>(string eventName, System.Action<T> action)
    {
        List<IListener> listeners;
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (((Listener<T>)listeners[i]).Cb == action)
                {
                    listeners.RemoveAt(i);
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Every listener receives the same t; when T is a struct, such as the payloads in
    /// GlobalEvents, each callback gets its own copy, so a change made by one listener is not seen
    /// by the next.
    /// </summary>
    public static void Notify<T>(string eventName, T t)
    {
        List<IListener> listeners;
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            // Takes a snapshot for the same reason as the parameterless Notify, so listeners added
            // or removed during the loop take effect from the next notification.
            listeners = new List<IListener>(listeners);
            for (int i = 0; i < listeners.Count; i++)
            {
                try
                {
                    ((Listener<T>)listeners[i]).Execute(t);
                }
                catch (Exception)
                {

                }
            }
        }
    }


    /// <summary>
    /// The two-argument variant, with the same duplicate check and storage as the single-argument
    /// form but using Listener&lt;T1, T2&gt;.
    /// </summary>
    public static void AddListener<T1, T2>(string eventName, System.Action<T1, T2> action)
    {
        List<IListener> listeners;
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (((Listener<T1, T2>)listeners[i]).Cb == action)
                    return;
            }
        }
        else
        {
            listeners = new List<IListener>();
            s_Listeners.Add(eventName, listeners);
        }

        var listener = new Listener<T1, T2>(action);
        listeners.Add(listener);
    }

    public static void RemoveListener<T1, T2>(string eventName, System.Action<T1, T2> action)
    {
        List<IListener> listeners;
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (((Listener<T1, T2>)listeners[i]).Cb == action)
                {
                    listeners.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Passes t1 and t2 to each Listener&lt;T1, T2&gt; under the name, in registration order, over
    /// a copy of the list.
    /// </summary>
    public static void Notify<T1, T2>(string eventName, T1 t1, T2 t2)
    {
        List<IListener> listeners;
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            listeners = new List<IListener>(listeners);
            for (int i = 0; i < listeners.Count; i++)
            {
                try
                {
                    ((Listener<T1, T2>)listeners[i]).Execute(t1, t2);
                }
                catch (Exception)
                {

                }
            }
        }
    }


    /// <summary>
    /// The three-argument dispatch; like the other overloads it walks a snapshot, drops exceptions
    /// and casts each entry, here to Listener&lt;T1, T2, T3&gt;.
    /// </summary>
    public static void Notify<T1, T2, T3>(string eventName, T1 t1, T2 t2, T3 t3)
    {
        List<IListener> listeners;
        if (s_Listeners.TryGetValue(eventName, out listeners))
        {
            listeners = new List<IListener>(listeners);
            for (int i = 0; i < listeners.Count; i++)
            {
                try
                {
                    ((Listener<T1, T2, T3>)listeners[i]).Execute(t1, t2, t3);
                }
                catch (Exception)
                {

                }
            }
        }
    }
}
