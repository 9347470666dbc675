/*
 * Base for objects that expose COM connection points, each stored under the IID of its outgoing
 * interface. Derived classes add points with addConnectionPoint and drop them with
 * removeConnectionPoint. Callers look a point up by IID with FindConnectionPoint or list all
 * points through EnumConnectionPoints. FetchNext holds the Next logic that this file's enumerator
 * and ConnectionPoint's connection enumerator both call with their own array and position.
 */
namespace OBKPlugin
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    public abstract class ConnectionPointContainer : IConnectionPointContainer
    {
        private Hashtable mConnectionPoints;

        public ConnectionPointContainer()
        {
            this.mConnectionPoints = new Hashtable();
        }

        protected void addConnectionPoint(Guid pIID, IConnectionPoint pConnectionPoint)
        {
            // Hashtable.Add throws ArgumentException when the IID is already present, so each IID
            // has at most one point.
            this.mConnectionPoints.Add(pIID, pConnectionPoint);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            // The points are copied, so points added or removed later do not affect an
            // enumeration in progress.
            IConnectionPoint[] points = new IConnectionPoint[this.mConnectionPoints.Count];
            this.mConnectionPoints.Values.CopyTo(points, 0);
            ppEnum = new ConnectionPointContainer.EnumConnectionPointsClass(points, 0);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            try
            {
                // For an IID that is not in the table, the Hashtable indexer yields null, so ppCP
                // comes back null.
                ppCP = (IConnectionPoint)this.mConnectionPoints[riid];
            }
            catch
            {
                ppCP = null;
            }
        }

        protected void removeConnectionPoint(Guid pIId)
        {
            // Removing an IID that is not registered does nothing.
            if (this.mConnectionPoints.ContainsKey(pIId))
            {
                this.mConnectionPoints.Remove(pIId);
            }
        }

        /// <summary>
        /// The Next of the COM enumerators: copies up to celt items from position on into rgelt,
        /// advances position and writes the fetched count to pceltFetched unless it is null.
        /// Returns 0 (S_OK) when celt items were fetched and 1 (S_FALSE) when fewer were left.
        /// </summary>
        internal static int FetchNext<T>(T[] list, ref int position, int celt, T[] rgelt, IntPtr pceltFetched)
        {
            // Example: with 5 items at position 3 and celt 4, fetched is 2, position becomes 5 and
            // the method returns 1; rgelt must have room for the fetched items or Array.Copy
            // throws.
            int fetched = Math.Min(celt, list.Length - position);
            Array.Copy(list, position, rgelt, 0, fetched);
            position += fetched;
            if (pceltFetched != IntPtr.Zero)
            {
                Marshal.WriteInt32(pceltFetched, fetched);
            }
            return fetched == celt ? 0 : 1;
        }

        internal class EnumConnectionPointsClass : IEnumConnectionPoints
        {
            private IConnectionPoint[] mPointList;
            /// <summary>
            /// Index of the next point to return; EnumConnectionPoints starts it at 0.
            /// </summary>
            private int mPosition;

            public EnumConnectionPointsClass(IConnectionPoint[] pPointList, int pPosition)
            {
                this.mPointList = pPointList;
                this.mPosition = pPosition;
            }

            public void Clone(out IEnumConnectionPoints ppenum)
            {
                // The copied array and position give the clone its own cursor.
                ppenum = new ConnectionPointContainer.EnumConnectionPointsClass((IConnectionPoint[])this.mPointList.Clone(), this.mPosition);
            }

            public int Next(int celt, IConnectionPoint[] rgelt, IntPtr pceltFetched)
            {
                return ConnectionPointContainer.FetchNext(this.mPointList, ref this.mPosition, celt, rgelt, pceltFetched);
            }

            public void Reset()
            {
                this.mPosition = 0;
            }

            public int Skip(int celt)
            {
                // Moves no further than the end: with 3 points at position 2, Skip(2) advances one
                // place and returns 1 (S_FALSE), while Skip(1) returns 0.
                int skipped = Math.Min(celt, this.mPointList.Length - this.mPosition);
                this.mPosition += skipped;
                return skipped == celt ? 0 : 1;
            }
        }
    }
}
