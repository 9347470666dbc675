using System;
using System.Collections.Generic;

namespace Torrilix.Utilities.XceedComponents
{
    public class PositionStringComparer : System.Collections.IComparer
    {
        public PositionStringComparer()
        {
        }

        /// <summary>
        /// Orders "1.2.10" after "1.2.9" by comparing each dotted part as an integer; throws
        /// ArgumentException unless both are strings.
        /// </summary>
        int System.Collections.IComparer.Compare(object x, object y)
        {
            if (x is string && y is string)
            {
                string[] groups1 = x.ToString().Split('.');
                string[] groups2 = y.ToString().Split('.');

                int shortest = -1; //0 for first, 1 for second
                int count = 0;

                if (groups1.Length < groups2.Length)
                {
                    shortest = 0;
                    count = groups1.Length;
                }
                else
                {
                    shortest = 1;
                    count = groups2.Length;
                }

                for (int i = 0; i < count; i++)
                {
                    // A part that parses as an integer sorts before one that does not; two parts
                    // that do not are compared ordinally, and equal ones go on to the next part.
                    try
                    {
                        int val1 = int.Parse(groups1[i]);
                        int val2 = int.Parse(groups2[i]);
                        if (val1 > val2)
                        {
                            return 1;
                        }
                        else if (val1 < val2)
                        {
                            return -1;
                        }
                    }
                    catch (Exception)
                    {
                        int val;
                        bool numeric1 = int.TryParse(groups1[i], out val);
                        int textOrder = string.CompareOrdinal(groups1[i], groups2[i]);
                        if (numeric1 != int.TryParse(groups2[i], out val))
                        {
                            return numeric1 ? -1 : 1;
                        }
                        else if (textOrder != 0)
                        {
                            return textOrder;
                        }
                    }
                }

                //If the values are the same and the same length, return 0
                if (groups1.Length == groups2.Length)
                {
                    // Equal parts that are not integers were already compared above.
                    try
                    {
                        if (int.Parse(groups1[groups1.Length - 1]) > int.Parse(groups2[groups2.Length - 1]))
                        {
                            return 1;
                        }
                        else if (int.Parse(groups1[groups1.Length - 1]) < int.Parse(groups2[groups2.Length - 1]))
                        {
                            return -1;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    return 0;
                }

                //If one of the values is larger than the other, check to see
                //if we can parse the next group of the longer one
                if (shortest == 0)
                {
                    try
                    {
                        int val2 = int.Parse(groups2[count]);
                        return -1;
                    }
                    catch (Exception)
                    {
                        return -1;
                    }
                }
                else if (shortest == 1)
                {
                    try
                    {
                        int val1 = int.Parse(groups1[count]);
                        return 1;
                    }
                    catch (Exception)
                    {
                        return 1;
                    }
                }

            }
            else
            {
                throw new ArgumentException("Can only compare string values");
            }
            return 0;
        }
    }
}
