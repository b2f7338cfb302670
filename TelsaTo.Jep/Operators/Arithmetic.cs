using System.Collections;
using System.Collections.Generic;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Operators
{
    /// <summary>
    /// + - * / and unary minus, the formula chosen by the symbol. Two JepDoubles give a JepDouble,
    /// a plain double operand gives a double, and a Complex on either side gives a Complex.
    /// Lists are added and subtracted element by element, and multiplied and divided by a scalar
    /// on either side, recursing into inner lists; + joins two strings.
    /// </summary>
    public class Arithmetic : PostfixMathCommand
    {
        private readonly char op;

        public Arithmetic(char op) : base(-1)
        {
            this.op = op;
        }

        /// <summary>Folds the arguments left to right; '-' with one argument negates it.</summary>
        public override void Run(Stack<object> stack)
        {
            object[] args = PopArgs(stack);
            object result = args.Length == 1 && op == '-' ? Calc('*', new JepDouble(-1), args[0]) : args[0];
            for (int i = 1; i < args.Length; i++) result = Calc(op, result, args[i]);
            stack.Push(result);
        }

        public static object Calc(char op, object l, object r)
        {
            ArrayList a = l as ArrayList, b = r as ArrayList;
            if (a != null && b != null && (op == '+' || op == '-'))
            {
                if (a.Count != b.Count) throw new EvaluationException("Lists of " + a.Count + " and " + b.Count + " elements");
                JepList list = new JepList();
                for (int i = 0; i < a.Count; i++) list.Add(Calc(op, a[i], b[i]));
                return list;
            }
            if ((a == null) != (b == null) && (op == '*' || op == '/'))
            {
                JepList list = new JepList();
                foreach (object e in a ?? b) list.Add(a != null ? Calc(op, e, r) : Calc(op, l, e));
                return list;
            }
            if (op == '+' && l is string && r is string) return (string)l + (string)r;
            if (l is Complex || r is Complex)
            {
                Complex x = ToComplex(l), y = ToComplex(r);
                return op == '+' ? x.Add(y) : op == '-' ? x.Sub(y) : op == '*' ? x.Mul(y) : x.Div(y);
            }
            double p = ToDouble(l), q = ToDouble(r);
            double v = op == '+' ? p + q : op == '-' ? p - q : op == '*' ? p * q : p / q;
            return l is JepDouble && r is JepDouble ? new JepDouble(v) : (object)v;
        }
    }
}
