using System;
using System.Collections.Generic;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Operators
{
    /// <summary>
    /// ^ and pow: a double, or a Complex when either side is complex or a negative number is
    /// raised to a fractional power.
    /// </summary>
    public class Power : PostfixMathCommand
    {
        public Power() : base(2)
        {
        }

        public override void Run(Stack<object> stack)
        {
            object exponent = stack.Pop(), value = stack.Pop();
            if (value is Complex || exponent is Complex)
            {
                stack.Push(ToComplex(value).Pow(ToComplex(exponent)));
                return;
            }
            double x = ToDouble(value), y = ToDouble(exponent);
            stack.Push(x < 0 && y != Math.Floor(y) ? (object)new Complex(x).Pow(y) : Math.Pow(x, y));
        }
    }
}
