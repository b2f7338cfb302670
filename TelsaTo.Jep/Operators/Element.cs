/*
 * Reads element i of a list for x[i]. It also provides the list check and the 1-based index
 * conversion that Assign uses to write to the same position.
 */
using System.Collections;
using System.Collections.Generic;
using TelsaTo.Jep.Functions;

namespace TelsaTo.Jep.Operators
{
    /// <summary>x[i]: element i of a list, counting from 1.</summary>
    public class Element : PostfixMathCommand
    {
        public Element() : base(2)
        {
        }

        public override void Run(Stack<object> stack)
        {
            // The index is popped first because it was pushed after the list.
            object index = stack.Pop(), list = stack.Pop();
            stack.Push(AsList(list)[Index(list, index)]);
        }

        public static ArrayList AsList(object list)
        {
            if (list is ArrayList) return (ArrayList)list;
            throw new EvaluationException("Expected a list, found " + list);
        }

        /// <summary>The zero-based position of index, which counts from 1, in list.</summary>
        public static int Index(object list, object index)
        {
            double d = ToDouble(index);
            // Only whole numbers from 1 to Count pass. In a 3-element list, 2 gives position 1,
            // while 0, 4 and 2.5 throw.
            if (d < 1 || d > AsList(list).Count || d != (int)d)
                throw new EvaluationException("No element " + index + " in " + list);
            return (int)d - 1;
        }
    }
}
