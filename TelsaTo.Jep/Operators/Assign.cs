using TelsaTo.Jep.Evaluation;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Parser;

namespace TelsaTo.Jep.Operators
{
    /// <summary>
    /// x=v sets the variable and x[i]=v changes element i of the list in place; both give v.
    /// </summary>
    public class Assign : PostfixMathCommand, ICallbackEvaluation
    {
        public Assign() : base(2)
        {
        }

        public object Evaluate(INode node, IEvaluator evaluator)
        {
            object value = evaluator.Eval(node.JjtGetChild(1));
            INode left = node.JjtGetChild(0);
            if (left is ASTVarNode) ((ASTVarNode)left).Var.Value = value;
            else
            {
                object list = evaluator.Eval(left.JjtGetChild(0));
                Element.AsList(list)[Element.Index(list, evaluator.Eval(left.JjtGetChild(1)))] = value;
            }
            return value;
        }
    }
}
