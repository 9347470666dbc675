/*
 * Holds a key and a value as plain objects, with string properties that write straight into those
 * objects and read them back through ToString. Its ToString picks the display text: a string value
 * first, then a string key, otherwise the value's own ToString.
 */
using System;

namespace dorviMex.Libraries
{
    public class KeyValueItem
    {
        public String Key
        {
            get
            {
                // Throws NullReferenceException when KeyObject is null; Value behaves the same way
                // with ValueObject.
                return KeyObject.ToString();
            }
            set
            {
                this.KeyObject = value;
            }
        }

        public Object KeyObject { get; set; }

        public String Value
        {
            get
            {
                return ValueObject.ToString();
            }
            set
            {
                this.ValueObject = value;
            }
        }

        public Object ValueObject { get; set; }

        public KeyValueItem(String Key, String Value)
        {
            this.Key = Key;
            this.Value = Value;
        }

        public KeyValueItem(String Key, Object Value)
        {
            this.Key = Key;
            this.ValueObject = Value;
        }

        public KeyValueItem(Object Key, String Value)
        {
            this.KeyObject = Key;
            this.Value = Value;
        }

        public KeyValueItem(Object Key, Object Value)
        {
            this.KeyObject = Key;
            this.ValueObject = Value;
        }

        public override string ToString()
        {
            // E.g. (5, "Five") shows "Five"; ("k", 7) shows "k"; (1, 2) falls through to "2".
            if (ValueObject is String)
            {
                return this.Value;
            }
            else if (KeyObject is String)
            {
                return this.Key;
            }

            return ValueObject.ToString();
        }
    }
}
