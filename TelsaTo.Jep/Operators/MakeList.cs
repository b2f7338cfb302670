using System.Collections.Generic;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Operators
{
    /// <summary>[a, b, ...]: a new list of the values.</summary>
    public class MakeList : PostfixMathCommand
    {
        public MakeList() : base(-1)
        {
        }

        public override void Run(Stack<object> stack)
        {
            stack.Push(new JepList(PopArgs(stack)));
        }
    }
}
