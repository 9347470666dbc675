/*
 * Implements a COM connection point for one outgoing interface. Sinks register with Advise and get
 * an integer cookie, and Unadvise uses that cookie to drop the sink and release it. The sinks live
 * in a table keyed by cookie. EnumConnections gives callers a snapshot array wrapped in the nested
 * enumerator, which walks it with a position that it passes to FetchNext in the container class.
 * The container link is set through the _ConnectionPointContainer property and handed back as is
 * by GetConnectionPointContainer.
 */
namespace OBKPlugin
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using CONNECTDATA = System.Runtime.InteropServices.ComTypes.CONNECTDATA;

    public class ConnectionPoint : IConnectionPoint
    {
        private ConnectionPointContainer mConnectionPointContainer;
        /// <summary>
        /// Maps each cookie (int) to the CONNECTDATA that holds that sink.
        /// </summary>
        private Hashtable mConnections;
        private Guid mIID;
        /// <summary>
        /// Starts at 1 and only grows, so a cookie freed by Unadvise is not handed out again: the
        /// first sink gets 1, the second 2.
        /// </summary>
        private int mNextCookie;

        public ConnectionPoint(Guid pIID)
        {
            this.mConnections = new Hashtable();
            this.mIID = pIID;
            this.mNextCookie = 1;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            CONNECTDATA connectData;
            connectData.dwCookie = this.mNextCookie;
            connectData.pUnk = pUnkSink;
            this.mNextCookie++;
            // Stored under its cookie so that Unadvise can find it again.
            this.mConnections.Add(connectData.dwCookie, connectData);
            pdwCookie = connectData.dwCookie;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            CONNECTDATA[] connDataList;
            // The values are copied into an array, so later Advise or Unadvise calls do not change
            // an enumeration in progress; their order follows the Hashtable, not the cookies.
            lock (this.mConnections)
            {
                connDataList = new CONNECTDATA[this.mConnections.Values.Count];
                this.mConnections.Values.CopyTo(connDataList, 0);
            }
            ppEnum = new ConnectionPoint.EnumConnectionsClass(connDataList);
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            // Builds an equal Guid from the stored bytes.
            pIID = new Guid(this.mIID.ToByteArray());
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this._ConnectionPointContainer;
        }

        public void Unadvise(int dwCookie)
        {
            CONNECTDATA connectData = (CONNECTDATA)this.mConnections[dwCookie];
            this.mConnections.Remove(dwCookie);
            // Lowers the runtime wrapper's reference count on the sink once it has left the table.
            Marshal.ReleaseComObject(connectData.pUnk);
        }

        public ConnectionPointContainer _ConnectionPointContainer
        {
            get
            {
                return this.mConnectionPointContainer;
            }
            set
            {
                this.mConnectionPointContainer = value;
            }
        }

        internal class EnumConnectionsClass : IEnumConnections
        {
            private CONNECTDATA[] mConnDataList;
            /// <summary>
            /// Index of the next item that Next returns; it equals the array length once all items
            /// are fetched.
            /// </summary>
            private int mPosition;
            public EnumConnectionsClass(CONNECTDATA[] pConnDataList)
            {
                this.mConnDataList = pConnDataList;
            }

            public EnumConnectionsClass(CONNECTDATA[] pConnDataList, int pPosition)
            {
                this.mConnDataList = pConnDataList;
                this.mPosition = pPosition;
            }

            public void Clone(out IEnumConnections ppenum)
            {
                // Copying the array and the current position lets the clone advance independently
                // of this enumerator.
                ppenum = new ConnectionPoint.EnumConnectionsClass((CONNECTDATA[])this.mConnDataList.Clone(), this.mPosition);
            }

            /// <summary>
            /// Returns 0 (S_OK) when exactly celt items were fetched and 1 (S_FALSE) when fewer were
            /// left, and writes the fetched count to pceltFetched unless it is null. Example: with 3
            /// sinks at position 2 and celt 1, one item is fetched and 0 is returned; the next call
            /// fetches none and returns 1, which ends the loop in firePropertyChanged.
            /// </summary>
            public int Next(int celt, CONNECTDATA[] rgelt, IntPtr pceltFetched)
            {
                lock (this.mConnDataList)
                {
                    return ConnectionPointContainer.FetchNext(this.mConnDataList, ref this.mPosition, celt, rgelt, pceltFetched);
                }
            }

            public void Reset()
            {
                this.mPosition = 0;
            }

            public int Skip(int celt)
            {
                // Stops at the end: with 3 items at position 1, Skip(2) moves to 3 and returns 0,
                // while Skip(5) also stops at 3 but returns 1 (S_FALSE).
                int position = this.mPosition + celt;
                if (position > this.mConnDataList.Length)
                {
                    this.mPosition = this.mConnDataList.Length;
                    return 1;
                }
                this.mPosition = position;
                return 0;
            }
        }
    }
}
