using TelsaTo.Jep.Parser;
using TelsaTo.Jep.Standard;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Reals
{
    /// <summary>
    /// Evaluates as StandardEvaluator does, with every value a double: numbers become doubles,
    /// bools 1 and 0, and a value that is no real number (complex, string, list) is an
    /// EvaluationException.
    /// </summary>
    public class RealEvaluator : StandardEvaluator
    {
        public override object Eval(INode node)
        {
            object value = base.Eval(node);
            if (value is double) return value;
            if (value is JepDouble) return ((JepDouble)value).Value;
            if (value is bool) return (bool)value ? 1.0 : 0.0;
            if (value is int) return (double)(int)value;
            throw new EvaluationException("Not a real number: " + value);
        }
    }
}
