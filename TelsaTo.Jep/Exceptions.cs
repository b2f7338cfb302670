using System;

namespace TelsaTo.Jep
{
    /// <summary>
    /// Thrown when an expression can not be parsed: a syntax error, an unknown name while
    /// undeclared variables are not allowed, a function called with the wrong number of arguments,
    /// or an assignment that is not allowed.
    /// </summary>
    public class ParseException : Exception
    {
        public ParseException(string message) : base(message) { }
    }

    /// <summary>
    /// Thrown when a parsed expression can not be evaluated, for instance a variable with no value
    /// or a function given an argument of the wrong type.
    /// </summary>
    public class EvaluationException : Exception
    {
        public EvaluationException(string message) : base(message) { }
    }
}
