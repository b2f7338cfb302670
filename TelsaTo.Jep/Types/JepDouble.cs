using System;
using System.Globalization;

namespace TelsaTo.Jep.Types
{
    /// <summary>
    /// The value of a number literal. It equals a JepDouble or a double of the same value.
    /// </summary>
    public class JepDouble : IEquatable<double>
    {
        public JepDouble(double value)
        {
            Value = value;
        }

        public double Value { get; }

        public double DoubleValue
        {
            get { return Value; }
        }

        public bool Equals(double other)
        {
            return Value.Equals(other);
        }

        public override bool Equals(object obj)
        {
            if (obj is JepDouble) return Value.Equals(((JepDouble)obj).Value);
            return obj is double && Value.Equals((double)obj);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return ToString(Value);
        }

        /// <summary>Shortest round trip in the invariant culture, with ".0" on whole numbers: 4.0, 1.5, -2.2.</summary>
        public static string ToString(double d)
        {
            string s = d.ToString("R", CultureInfo.InvariantCulture);
            return double.IsFinite(d) && s.IndexOfAny(new[] { '.', 'E' }) < 0 ? s + ".0" : s;
        }
    }
}
