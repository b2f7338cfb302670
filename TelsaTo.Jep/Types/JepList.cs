/*
 * An ArrayList whose ToString prints its elements between brackets, separated by commas.
 */
using System;
using System.Collections;

namespace TelsaTo.Jep.Types
{
    /// <summary>A list value, printed as [4.0, 3.0] or [].</summary>
    public class JepList : ArrayList
    {
        public JepList()
        {
        }

        public JepList(ICollection c) : base(c)
        {
        }

        public override string ToString()
        {
            // Doubles print through JepDouble.ToString, so 4 shows as "4.0".
            return "[" + string.Join(", ", Array.ConvertAll(ToArray(), e => e is double ? JepDouble.ToString((double)e) : e.ToString())) + "]";
        }
    }
}
