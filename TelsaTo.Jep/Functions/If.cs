using TelsaTo.Jep.Evaluation;
using TelsaTo.Jep.Parser;

namespace TelsaTo.Jep.Functions
{
    /// <summary>
    /// if(c, a, b[, z]) evaluates only the branch it takes: a when c is true or positive, b when c
    /// is negative, and z when c is false or zero and z is given, else b.
    /// </summary>
    public class If : PostfixMathCommand, ICallbackEvaluation
    {
        public override bool CheckNumberOfParameters(int n)
        {
            return n == 3 || n == 4;
        }

        public object Evaluate(INode node, IEvaluator evaluator)
        {
            object c = evaluator.Eval(node.JjtGetChild(0));
            double d = c is bool ? ((bool)c ? 1 : 0) : ToDouble(c);
            int branch = d > 0 ? 1 : d < 0 || node.JjtGetNumChildren() == 3 ? 2 : 3;
            return evaluator.Eval(node.JjtGetChild(branch));
        }
    }
}
