/*
 * Base for a plugin action that holds enabled, visible and on flags and reports changes to them to
 * COM sinks of IActionEvents. The constructor creates one connection point for that interface,
 * links it back to this action as its container and registers it under the interface's GUID, so
 * clients find it through FindConnectionPoint and subscribe with Advise. The Enabled, On and
 * Visible setters call firePropertyChanged, which walks a snapshot of the advised sinks and passes
 * the action's Key along with each change.
 */
namespace OBKPlugin
{
    using OBKServer;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using CONNECTDATA = System.Runtime.InteropServices.ComTypes.CONNECTDATA;

    public abstract class ObkPluginAction : ConnectionPointContainer, IAction
    {
        private ConnectionPoint mConnectionPointIActionEvents;
        private bool mEnabled;
        private bool mOn;
        private bool mVisible;

        public ObkPluginAction(bool pEnabled, bool pVisible, bool pOn)
        {
            this.mEnabled = pEnabled;
            this.mVisible = pVisible;
            this.mOn = pOn;
            Guid pIID = typeof(IActionEvents).GUID;
            this.mConnectionPointIActionEvents = new ConnectionPoint(pIID);
            // Lets GetConnectionPointContainer on the point return this action.
            this.mConnectionPointIActionEvents._ConnectionPointContainer = this;
            this.addConnectionPoint(pIID, this.mConnectionPointIActionEvents);
        }

        public abstract void Activated();
        /// <summary>
        /// Notifies every sink advised at the time of the call; sinks added during notification are
        /// not called. The loop goes on while Next returns 0 (S_OK), that is while a sink is fetched.
        /// </summary>
        public void firePropertyChanged(ActionProp pProp, object pOldValue, object pNewValue)
        {
            IEnumConnections connections;
            this.mConnectionPointIActionEvents.EnumConnections(out connections);
            connections.Reset();
            // One slot, reused for each sink fetched in turn.
            CONNECTDATA[] rgelt = new CONNECTDATA[1];
            while (connections.Next(1, rgelt, IntPtr.Zero) == 0)
            {
                IActionEvents pUnk = (IActionEvents)rgelt[0].pUnk;
                // The Key tells the receiver which action changed.
                pUnk.PropertyChanged(this.Key, pProp, pOldValue, pNewValue);
            }
        }

        /// <summary>
        /// Sets mOn directly without notifying sinks, unlike the On setter.
        /// </summary>
        public virtual void Toggled(bool pOn)
        {
            this.mOn = pOn;
        }

        public bool IsEnabled
        {
            get
            {
                return this.mEnabled;
            }
        }

        public bool IsOn
        {
            get
            {
                return this.mOn;
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.mVisible;
            }
        }

        public abstract string Key { get; }

        protected bool Enabled
        {
            get
            {
                return this.mEnabled;
            }
            set
            {
                // Sinks are notified before the field changes, so during the callback IsEnabled
                // still returns the old value; the event is raised even when value equals the
                // current one.
                this.firePropertyChanged(ActionProp.ActionPropKeyEnabled, this.mEnabled, value);
                this.mEnabled = value;
            }
        }

        public bool On
        {
            get
            {
                return this.mOn;
            }
            set
            {
                // Same order as Enabled: notify first, then store.
                this.firePropertyChanged(ActionProp.ActionPropKeyOn, this.mOn, value);
                this.mOn = value;
            }
        }

        public bool Visible
        {
            get
            {
                return this.mVisible;
            }
            set
            {
                this.firePropertyChanged(ActionProp.ActionPropKeyVisible, this.mVisible, value);
                this.mVisible = value;
            }
        }
    }
}
