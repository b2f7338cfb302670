using System.Collections.Generic;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Functions
{
    /// <summary>
    /// A function or operator command. The evaluator pushes the values of a node's children on a
    /// stack, sets the current number of parameters and calls Run, which replaces them with the
    /// result. Commands that evaluate their own children instead implement ICallbackEvaluation.
    /// </summary>
    public abstract class PostfixMathCommand
    {
        /// <summary>How many parameters the command takes; -1 for one or more.</summary>
        protected int numberOfParameters;

        /// <summary>How many parameters the call being run has.</summary>
        protected int curNumberOfParameters;

        /// <summary>A command that takes one parameter.</summary>
        protected PostfixMathCommand() : this(1)
        {
        }

        protected PostfixMathCommand(int numberOfParameters)
        {
            this.numberOfParameters = numberOfParameters;
            curNumberOfParameters = numberOfParameters;
        }

        public void SetCurNumberOfParameters(int n)
        {
            curNumberOfParameters = n;
        }

        /// <summary>Whether a call with n arguments is allowed; the parsers ask this.</summary>
        public virtual bool CheckNumberOfParameters(int n)
        {
            return numberOfParameters == -1 ? n > 0 : n == numberOfParameters;
        }

        public virtual void Run(Stack<object> stack)
        {
            throw new EvaluationException(GetType().Name + " evaluates its own children and can not be run from a stack");
        }

        /// <summary>Takes the current number of parameters off the stack, first parameter first.</summary>
        protected object[] PopArgs(Stack<object> stack)
        {
            object[] args = new object[curNumberOfParameters];
            for (int i = args.Length - 1; i >= 0; i--) args[i] = stack.Pop();
            return args;
        }

        /// <summary>A JepDouble, double or int as a double; anything else is an EvaluationException.</summary>
        protected static double ToDouble(object value)
        {
            if (value is JepDouble) return ((JepDouble)value).Value;
            if (value is double) return (double)value;
            if (value is int) return (int)value;
            throw new EvaluationException("Expected a number, found " + (value is string ? "\"" + value + "\"" : value));
        }

        protected static Complex ToComplex(object value)
        {
            return value is Complex ? (Complex)value : new Complex(ToDouble(value));
        }

        /// <summary>A bool as it is; a number is true when it is not zero.</summary>
        protected static bool IsTrue(object value)
        {
            return value is bool ? (bool)value : ToDouble(value) != 0;
        }
    }
}
