using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The state holder of a header object (its Context).
    /// </summary>
    [DataContract]
    public class sceObjectContext
    {
        [DataMember]
        public sceObjectStates State { get; set; }
    }

    /// <summary>
    /// Base of the header objects that carry a state: it owns the Context, which is never null
    /// (created by the constructor and on deserialisation), and the rule that changing a data
    /// value of a Persisted object marks it Modified. Callers that fill an object without
    /// marking it set the state to Unchanged first and to Persisted afterwards.
    /// </summary>
    /// <remarks>
    /// Every header class is a data contract with IsReference, because the server's Document lists
    /// them and they point back to it (ProcessFlowDocument). Links to the parent container are
    /// not data members; the containers set them when they take a child and after deserialisation.
    /// </remarks>
    [DataContract(IsReference = true)]
    public abstract class sceObject
    {
        protected sceObject()
        {
            Initialize();
        }

        [DataMember]
        public sceObjectContext Context { get; private set; }

        /// <summary>
        /// Stores a data value; a changed value marks a Persisted object Modified. Null and ""
        /// are the same text, so an empty box over an unset field changes nothing.
        /// </summary>
        protected void Set<T>(ref T field, T value)
        {
            bool same = EqualityComparer<T>.Default.Equals(field, value)
                || (typeof(T) == typeof(string) && string.IsNullOrEmpty(field as string) && string.IsNullOrEmpty(value as string));
            field = value;
            if (!same && Context.State == sceObjectStates.Persisted)
            {
                Context.State = sceObjectStates.Modified;
            }
        }

        /// <summary>
        /// A shallow copy sharing Context and lists, so a writer can leave a link out of the
        /// stored form without touching the object itself.
        /// </summary>
        internal sceObject ShallowCopy()
        {
            return (sceObject)MemberwiseClone();
        }

        /// <summary>
        /// Creates every member that must never be null (Context, lists); keeps the ones that exist.
        /// Runs in the constructor, before deserialisation and again after it (for members the
        /// data sent as nil).
        /// </summary>
        protected virtual void Initialize()
        {
            if (Context == null)
            {
                Context = new sceObjectContext();
            }
        }

        [OnDeserializing]
        private void OnDeserializingObject(StreamingContext context)
        {
            Initialize();
        }

        [OnDeserialized]
        private void OnDeserializedObject(StreamingContext context)
        {
            Initialize();
            Deserialized();
        }

        /// <summary>
        /// Restores what is not serialised (parent links, instance ids) after deserialisation.
        /// </summary>
        protected virtual void Deserialized()
        {
        }
    }
}
