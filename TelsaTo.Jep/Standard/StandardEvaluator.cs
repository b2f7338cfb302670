using System.Collections.Generic;
using TelsaTo.Jep.Evaluation;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Parser;

namespace TelsaTo.Jep.Standard
{
    /// <summary>
    /// Evaluates a tree: a constant gives its value, a variable its value (none is an
    /// EvaluationException), and a function or operator node runs its command on the values of
    /// its children, or lets an ICallbackEvaluation command evaluate them itself.
    /// </summary>
    public class StandardEvaluator : IEvaluator
    {
        public virtual object Eval(INode node)
        {
            if (node is ASTConstant) return ((ASTConstant)node).Value;
            if (node is ASTVarNode)
            {
                Variable v = ((ASTVarNode)node).Var;
                if (v.Value == null) throw new EvaluationException("Variable \"" + v.Name + "\" has no value");
                return v.Value;
            }
            PostfixMathCommand pfmc = ((ASTFunNode)node).GetPFMC();
            if (pfmc is ICallbackEvaluation) return ((ICallbackEvaluation)pfmc).Evaluate(node, this);
            Stack<object> stack = new Stack<object>();
            for (int i = 0; i < node.JjtGetNumChildren(); i++) stack.Push(Eval(node.JjtGetChild(i)));
            pfmc.SetCurNumberOfParameters(node.JjtGetNumChildren());
            pfmc.Run(stack);
            return stack.Pop();
        }
    }
}
