using System.Collections.Generic;
using TelsaTo.Jep.Functions;

namespace TelsaTo.Jep.Operators
{
    /// <summary>!x: true when x is false or zero.</summary>
    public class Not : PostfixMathCommand
    {
        public override void Run(Stack<object> stack)
        {
            stack.Push(!IsTrue(stack.Pop()));
        }
    }
}
