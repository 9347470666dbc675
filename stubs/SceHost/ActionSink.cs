// Stands in for the SCE application: the IActionEvents sink SCE advises on each plug-in action's
// connection point to learn when the action's state changes.
using System;
using System.Runtime.InteropServices.ComTypes;
using OBKServer;

namespace SceHost
{
    /// <summary>
    /// Passes each PropertyChanged call of one action on as a Changed event with the new value.
    /// </summary>
    public class ActionSink : IActionEvents
    {
        /// <summary>
        /// Raised with the action's key, the property and its new value.
        /// </summary>
        public event Action<string, ActionProp, object> Changed;

        /// <summary>
        /// Advises a new sink on the action's IActionEvents connection point, as SCE does.
        /// </summary>
        public static ActionSink Advise(IAction pAction)
        {
            ActionSink sink = new ActionSink();
            Guid iid = typeof(IActionEvents).GUID;
            IConnectionPoint connectionPoint;
            ((IConnectionPointContainer)pAction).FindConnectionPoint(ref iid, out connectionPoint);
            int cookie;
            connectionPoint.Advise(sink, out cookie);
            return sink;
        }

        public void PropertyChanged(string pKey, ActionProp pProp, object pOldValue, object pNewValue)
        {
            // The action calls this before it stores the new value, so only pNewValue is current.
            if (this.Changed != null)
            {
                this.Changed(pKey, pProp, pNewValue);
            }
        }
    }
}
