namespace OBKPlugin
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Maps interface IIDs to connection points so the host can look them up.
    /// </summary>
    public abstract class ConnectionPointContainer : IConnectionPointContainer
    {
        private Hashtable mConnectionPoints;

        public ConnectionPointContainer()
        {
            this.mConnectionPoints = new Hashtable();
        }

        protected void addConnectionPoint(Guid pIID, IConnectionPoint pConnectionPoint)
        {
            // Hashtable.Add throws if this IID is already registered.
            this.mConnectionPoints.Add(pIID, pConnectionPoint);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            ppEnum = (IEnumConnectionPoints)this.mConnectionPoints.Values;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // An unregistered IID gives null, as does a stored value that is not an
            // IConnectionPoint.
            try
            {
                ppCP = (IConnectionPoint)this.mConnectionPoints[riid];
            }
            catch
            {
                ppCP = null;
            }
        }

        protected void removeConnectionPoint(Guid pIId)
        {
            // Removing an unknown IID does nothing.
            if (this.mConnectionPoints.ContainsKey(pIId))
            {
                this.mConnectionPoints.Remove(pIId);
            }
        }
    }
}
