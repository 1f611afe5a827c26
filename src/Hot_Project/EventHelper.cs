/*
 * Runs delegates with zero to four arguments inside a try/catch, so an exception from a callback
 * goes to the static OnException hook instead of to the caller. A null delegate is a no-op in
 * every overload. With no OnException subscriber, a caught exception is dropped.
 */
using System;
namespace Hot_Project
{
    public class EventHelper
    {
        public static EventHelper Instance = new EventHelper();

        /// <summary>
        /// Shared sink for caught exceptions; DoException invokes it through Do, so nothing happens
        /// when it has no subscriber.
        /// </summary>
        public static Action<Exception> OnException;

        public static void DoException(Exception ex)
        {
            Instance.Do(OnException, ex);
        }

        public static void DoException(string message)
        {
            // Wraps the text in a new Exception, so subscribers receive the same type from both
            // overloads.
            Instance.Do(OnException, new Exception(message));
        }

        #region zero
        public void Do(Action action)
        {
            if (action == null) return;
            try
            {
                action();
            }
            catch (Exception ex)
            {
                DoException(ex);
            }
        }
        #endregion

        #region one
        public void Do<T1>(Action<T1> action, T1 t1)
        {
            if (action == null) return;
            try
            {
                action(t1);
            }
            catch (Exception ex)
            {
                DoException(ex);
            }
        }
        #endregion

        #region two
        public void Do<T1, T2>(Action<T1, T2> action, T1 t1, T2 t2)
        {
            if (action == null) return;
            try
            {
                action(t1, t2);
            }
            catch (Exception ex)
            {
                DoException(ex);
            }
        }
        #endregion

        #region three
        public void Do<T1, T2, T3>(Action<T1, T2, T3> action, T1 t1, T2 t2, T3 t3)
        {
            if (action == null) return;
            try
            {
                action(t1, t2, t3);
            }
            catch (Exception ex)
            {
                DoException(ex);
            }
        }
        #endregion

        #region four
        public void Do<T1, T2, T3, T4>(Action<T1, T2, T3, T4> action, T1 t1, T2 t2, T3 t3, T4 t4)
        {
            if (action == null) return;
            try
            {
                action(t1, t2, t3, t4);
            }
            catch (Exception ex)
            {
                DoException(ex);
            }
        }
        #endregion
    }
}
