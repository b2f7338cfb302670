/*
 * Builds the language's operators once and keeps them in a list in insertion order. The parsers
 * look them up by symbol and kind, or through named getters for the operators they handle
 * specially. Kind defaults to Binary, so only the prefix, list and element entries set it. One
 * symbol may appear under several kinds: "-" is both subtraction and negation, and "[]" is both a
 * list literal and element access.
 */
using System.Collections.Generic;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Misc;
using TelsaTo.Jep.Operators;

namespace TelsaTo.Jep
{
    /// <summary>
    /// The operators of the language, lowest precedence first: = (right), ||, &amp;&amp;, == !=,
    /// &lt; &gt; &lt;= &gt;=, + -, * / (implicit multiplication too), unary - and !, ^ (right),
    /// and the list and element brackets.
    /// </summary>
    public class OperatorTable
    {
        private readonly List<Operator> operators = new List<Operator>();
        /// <summary>
        /// These fields let callers reach these operators directly. StandardParser uses the
        /// multiply one for implicit multiplication, compares against the assign one, and builds
        /// list and element nodes from the last two. The comparisons and binary minus can be
        /// reached only through GetOperator.
        /// </summary>
        private readonly Operator assign, or, and, add, multiply, divide, not, power, list, element;

        public OperatorTable()
        {
            assign = Put(new Operator("=", new Assign(), 1) { RightAssociative = true });
            or = Put(new Operator("||", new LazyLogical(LazyLogical.OR), 2));
            and = Put(new Operator("&&", new LazyLogical(LazyLogical.AND), 3));
            foreach (string s in new[] { "==", "!=" }) Put(new Operator(s, new Comparative(s), 4));
            foreach (string s in new[] { "<", ">", "<=", ">=" }) Put(new Operator(s, new Comparative(s), 5));
            add = Put(new Operator("+", new Add(), 6));
            Put(new Operator("-", new Arithmetic('-'), 6));
            multiply = Put(new Operator("*", new Arithmetic('*'), 7));
            divide = Put(new Operator("/", new Arithmetic('/'), 7));
            // Precedence 8 places negation between * and ^, so -a*b groups as (-a)*b and -2^2 as
            // -(2^2).
            Put(new Operator("-", new Arithmetic('-'), 8) { Kind = OperatorKind.Prefix });
            not = Put(new Operator("!", new Not(), 8) { Kind = OperatorKind.Prefix });
            power = Put(new Operator("^", new Power(), 9) { RightAssociative = true });
            list = Put(new Operator("[]", new MakeList(), 10) { Kind = OperatorKind.List });
            element = Put(new Operator("[]", new Element(), 10) { Kind = OperatorKind.Element });
        }

        private Operator Put(Operator op)
        {
            operators.Add(op);
            return op;
        }

        public IEnumerable<Operator> Operators
        {
            get { return operators; }
        }

        /// <summary>Returns the operator with that symbol and kind, or null.</summary>
        public Operator GetOperator(string symbol, OperatorKind kind)
        {
            // Find returns the first match in insertion order. Symbol and kind together are unique
            // in this table, so ("-", Prefix) gives negation and ("-", Binary) gives subtraction.
            return operators.Find(op => op.Symbol == symbol && op.Kind == kind);
        }

        public Operator GetAssign() { return assign; }
        public Operator GetOr() { return or; }
        public Operator GetAnd() { return and; }
        public Operator GetAdd() { return add; }
        public Operator GetMultiply() { return multiply; }
        public Operator GetDivide() { return divide; }
        public Operator GetNot() { return not; }
        public Operator GetPower() { return power; }
        public Operator GetList() { return list; }
        public Operator GetElement() { return element; }
    }
}
