using TelsaTo.Jep.Parser;

namespace TelsaTo.Jep.Evaluation
{
    /// <summary>Works out the value of a tree.</summary>
    public interface IEvaluator : IJepComponent
    {
        object Eval(INode node);
    }

    /// <summary>
    /// A command that evaluates its node's children itself, through the evaluator, so that it can
    /// leave some unevaluated: if, LazyLogical and assignment.
    /// </summary>
    public interface ICallbackEvaluation
    {
        object Evaluate(INode node, IEvaluator evaluator);
    }
}
