using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The header's history. SetHistoryEntries keeps the list it is given (the server document's
    /// own list).
    /// </summary>
    [DataContract]
    public class sceHistoryData
    {
        public sceHistoryData()
        {
            Initialize();
        }

        [DataMember]
        public List<sceHistoryEntry> HistoryEntries { get; private set; }

        public void SetHistoryEntries(List<sceHistoryEntry> historyEntries)
        {
            HistoryEntries = historyEntries ?? new List<sceHistoryEntry>();
        }

        /// <summary>
        /// Appends the given entries (the same objects).
        /// </summary>
        public void AddHistoryEntries(IEnumerable<sceHistoryEntry> historyEntries)
        {
            HistoryEntries.AddRange(historyEntries);
        }

        /// <summary>
        /// Appends a new, empty entry and returns it.
        /// </summary>
        public sceHistoryEntry AddHistoryEntry()
        {
            sceHistoryEntry entry = new sceHistoryEntry();
            HistoryEntries.Add(entry);
            return entry;
        }

        private void Initialize()
        {
            if (HistoryEntries == null)
            {
                HistoryEntries = new List<sceHistoryEntry>();
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Initialize();
        }
    }

    /// <summary>
    /// One change recorded in the header's history. The public properties are the history grid's
    /// columns; only Comment is edited there, and a comment edit stamps Modified and Modifier.
    /// OldValue and NewValue hold strings, numbers or null.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceHistoryEntry : sceObject
    {
        [DataMember(Name = "Comment")] private string comment;

        /// <summary>
        /// A short identifier of the entry shown in the grid's first column.
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        public string Comment { get { return comment; } set { Set(ref comment, value); } }

        [DataMember]
        public sceHistorySource Source { get; set; }

        [DataMember]
        public sceHistoryArea Area { get; set; }

        [DataMember]
        public sceHistoryAction Action { get; set; }

        [DataMember]
        public DateTime Created { get; set; }

        [DataMember]
        public string Creator { get; set; }

        [DataMember]
        public DateTime? Modified { get; set; }

        [DataMember]
        public string Modifier { get; set; }

        [DataMember]
        public object OldValue { get; set; }

        [DataMember]
        public object NewValue { get; set; }

        [DataMember]
        public string TargetElementType { get; set; }

        [DataMember]
        public string TargetElementString { get; set; }

        [DataMember]
        public string TargetElementIdentifier { get; set; }

        /// <summary>
        /// The entry's id on the ProcessFlow server; 0 when it is not stored there.
        /// </summary>
        [DataMember]
        public int ProcessFlowId { get; set; }

        /// <summary>
        /// The server document the entry belongs to, when it is sent to the server.
        /// </summary>
        [DataMember]
        public Document ProcessFlowDocument { get; set; }
    }
}
