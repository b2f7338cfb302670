using System.Collections.Generic;
using TelsaTo.Jep.Functions;

namespace TelsaTo.Jep
{
    /// <summary>
    /// The functions a parser recognises, by name. A new table is empty; JepInstance fills its own
    /// with the standard functions.
    /// </summary>
    public class FunctionTable
    {
        private readonly Dictionary<string, PostfixMathCommand> table = new Dictionary<string, PostfixMathCommand>();

        public void AddFunction(string name, PostfixMathCommand pfmc)
        {
            table[name] = pfmc;
        }

        /// <summary>Returns the function of that name, or null.</summary>
        public PostfixMathCommand GetFunction(string name)
        {
            PostfixMathCommand pfmc;
            table.TryGetValue(name, out pfmc);
            return pfmc;
        }

        public bool IsEmpty()
        {
            return table.Count == 0;
        }
    }
}
