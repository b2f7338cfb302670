using TelsaTo.Jep.Evaluation;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Parser;

namespace TelsaTo.Jep.Misc
{
    /// <summary>
    /// &amp;&amp; (0) and || (1), giving a bool. The right operand is evaluated only when the left
    /// one does not decide the result. A number is true when it is not zero.
    /// </summary>
    public class LazyLogical : PostfixMathCommand, ICallbackEvaluation
    {
        public const int AND = 0, OR = 1;

        private readonly int id;

        public LazyLogical(int id) : base(2)
        {
            this.id = id;
        }

        public object Evaluate(INode node, IEvaluator evaluator)
        {
            bool left = IsTrue(evaluator.Eval(node.JjtGetChild(0)));
            if (left == (id == OR)) return left;
            return IsTrue(evaluator.Eval(node.JjtGetChild(1)));
        }
    }
}
