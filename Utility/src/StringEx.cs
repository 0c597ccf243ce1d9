/*
 * Wraps a string with equality that can ignore case and surrounding white space, chosen per
 * instance through IgnoreCase and Trim. Equals, the operators and GetHashCode all compare text
 * after Process applies those flags, while the implicit conversion to string returns the raw value
 * unchanged. Join is a separate helper that concatenates any sequence.
 */
using System;
using System.Text;

namespace Utility
{
    public class StringEx
    {
        //////////////////////////////////////////////////////////
        // Properties
        //////////////////////////////////////////////////////////
        /// <summary>
        /// Real string 
        /// </summary>
        public string String { get; set; }

        /// <summary>
        /// Case insensitive matching per chracter (ordinal)
        /// </summary>
        public bool IgnoreCase { get; set; }

        /// <summary>
        /// When set, Process strips leading and trailing white space before comparing or hashing.
        /// </summary>
        public bool Trim { get; set; }

        //////////////////////////////////////////////////////////
        // Constructors
        //////////////////////////////////////////////////////////
        public StringEx(string originalString)
        {
            String = originalString;
        }

        //////////////////////////////////////////////////////////
        // Operator Overloads
        //////////////////////////////////////////////////////////

        public static bool operator ==(StringEx a, StringEx b)
        {
            // object.Equals returns true for the same reference and false if only one side is
            // null; otherwise it calls the Equals override of a.
            return object.Equals(a, b);
        }

        public static bool operator !=(StringEx a, StringEx b)
        {
            return !object.Equals(a, b);
        }

        public static implicit operator string(StringEx a)
        {
            if ((object)a == null) return null;
            return a.ToString();
        }

        //////////////////////////////////////////////////////////
        // overrides
        //////////////////////////////////////////////////////////
        public override bool Equals(object obj)
        {
            if (obj is StringEx)
                return Equals((StringEx)obj);
            if (obj is string)
                return Equals((string) obj);
            return false;
        }

        public bool Equals(StringEx s)
        {
            return Equals((string)s);
        }

        /// <summary>
        /// Both sides go through this instance's flags, so " abc " equals "ABC" when IgnoreCase and
        /// Trim are both set. A null String equals only a null argument.
        /// </summary>
        public bool Equals(string s)
        {
            return
                (Process(this) == Process(s));
        }

        public override int GetHashCode()
        {
            // Hashes the same processed text that Equals compares, so instances that are equal
            // under the same flags share a hash code.
            return Process(this).GetHashCode();
        }

        protected string Process(string s)
        {
            if (s == null)
                return null;

            if (IgnoreCase)
                s = s.ToUpperInvariant();

            if (Trim)
                s = s.Trim();

            return s;
        }

        public override string ToString()
        {
            return String;
        }

        public static string Join(string seperator, System.Collections.IEnumerable list)
        {
            StringBuilder s = new StringBuilder();
            bool first = true;
            // The separator goes before every element but the first, so [1, 2, 3] with ", " gives
            // "1, 2, 3", and an empty sequence gives "".
            foreach(object obj in list)
            {
                if (!first)
                    s.Append(seperator);
                first = false;

                s.Append(obj.ToString());
            }
            return s.ToString();
        }
    }
}
