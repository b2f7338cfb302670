using System.Collections.Generic;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Operators
{
    /// <summary>
    /// == != &lt; &gt; &lt;= &gt;=, giving a bool. == and != compare numbers by value, complex
    /// numbers by both parts, and other values (strings, bools) by Equals; the others compare
    /// numbers.
    /// </summary>
    public class Comparative : PostfixMathCommand
    {
        private readonly string symbol;

        public Comparative(string symbol) : base(2)
        {
            this.symbol = symbol;
        }

        public override void Run(Stack<object> stack)
        {
            object r = stack.Pop(), l = stack.Pop();
            switch (symbol)
            {
                case "==": stack.Push(Equal(l, r)); break;
                case "!=": stack.Push(!Equal(l, r)); break;
                case "<": stack.Push(ToDouble(l) < ToDouble(r)); break;
                case ">": stack.Push(ToDouble(l) > ToDouble(r)); break;
                case "<=": stack.Push(ToDouble(l) <= ToDouble(r)); break;
                default: stack.Push(ToDouble(l) >= ToDouble(r)); break;
            }
        }

        private static bool Equal(object l, object r)
        {
            if (l is Complex || r is Complex) return ToComplex(l).IsEqual(ToComplex(r));
            if (IsNumber(l) && IsNumber(r)) return ToDouble(l) == ToDouble(r);
            return l.Equals(r);
        }

        private static bool IsNumber(object value)
        {
            return value is JepDouble || value is double || value is int;
        }
    }
}
