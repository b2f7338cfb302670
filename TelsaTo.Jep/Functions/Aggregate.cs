using System.Collections;
using System.Collections.Generic;
using TelsaTo.Jep.Operators;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Functions
{
    /// <summary>
    /// sum, avg, min and max of their arguments, or of the elements of a single list argument.
    /// sum adds as + does, so it joins strings too. No values is an EvaluationException.
    /// </summary>
    public class Aggregate : PostfixMathCommand
    {
        private readonly string name;

        public Aggregate(string name) : base(-1)
        {
            this.name = name;
        }

        public override void Run(Stack<object> stack)
        {
            object[] args = PopArgs(stack);
            IList values = args.Length == 1 && args[0] is ArrayList ? (IList)args[0] : args;
            if (values.Count == 0) throw new EvaluationException(name + " of no values");
            object result = values[0];
            for (int i = 1; i < values.Count; i++)
            {
                object v = values[i];
                if (name == "min") result = ToDouble(v) < ToDouble(result) ? v : result;
                else if (name == "max") result = ToDouble(v) > ToDouble(result) ? v : result;
                else result = Arithmetic.Calc('+', result, v);
            }
            if (name == "avg") result = Arithmetic.Calc('/', result, new JepDouble(values.Count));
            stack.Push(result);
        }
    }
}
