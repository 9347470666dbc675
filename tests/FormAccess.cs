using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Enterprise.Tests
{
    /// <summary>
    /// Reaches a form's fields and handlers as its own code does, and runs a WinForms test on its
    /// own STA thread.
    /// </summary>
    internal static class FormAccess
    {
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Call(object owner, string name, params object[] arguments)
        {
            owner.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .Single(m => m.Name == name && m.GetParameters().Length == arguments.Length && (arguments.Length != 1 || m.GetParameters()[0].ParameterType == arguments[0].GetType()))
                .Invoke(owner, arguments);
        }

        /// <summary>
        /// Runs the test on an STA thread of its own and rethrows what it threw.
        /// </summary>
        public static void OnUiThread(Action test)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    test();
                }
                catch (TargetInvocationException ex)
                {
                    failure = ex.InnerException;
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }
    }
}
