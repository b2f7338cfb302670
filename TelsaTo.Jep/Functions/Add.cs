using System.Collections;
using TelsaTo.Jep.Operators;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Functions
{
    /// <summary>
    /// Adds any number of values, left to right: numbers, complex numbers, lists element by
    /// element, and strings, which it joins.
    /// </summary>
    public class Add : Arithmetic
    {
        public Add() : base('+')
        {
        }

        public double Evaluate(double a, double b)
        {
            return a + b;
        }

        public JepDouble AddOp(JepDouble a, JepDouble b)
        {
            return new JepDouble(Evaluate(a.Value, b.Value));
        }

        public Complex AddOp(Complex a, JepDouble b)
        {
            return a.Add(new Complex(b));
        }

        public Complex AddOp(Complex a, Complex b)
        {
            return a.Add(b);
        }

        public ArrayList AddOp(ArrayList a, ArrayList b)
        {
            return (ArrayList)Calc('+', a, b);
        }

        public object AddOp(object a, object b)
        {
            return Calc('+', a, b);
        }
    }
}
