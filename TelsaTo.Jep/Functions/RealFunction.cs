using System;
using System.Collections.Generic;

namespace TelsaTo.Jep.Functions
{
    /// <summary>
    /// A function of a fixed number of real arguments: atan2, complex, polar, binom and rand.
    /// </summary>
    public class RealFunction : PostfixMathCommand
    {
        private readonly Func<double[], object> function;

        public RealFunction(int numberOfParameters, Func<double[], object> function) : base(numberOfParameters)
        {
            this.function = function;
        }

        public override void Run(Stack<object> stack)
        {
            stack.Push(function(Array.ConvertAll(PopArgs(stack), ToDouble)));
        }

        /// <summary>The binomial coefficient n over k, exact in ints.</summary>
        public static int Binom(int n, int k)
        {
            int result = 1;
            for (int i = 1; i <= k; i++) result = result * (n - k + i) / i;
            return result;
        }
    }
}
