using TelsaTo.Jep.Functions;

namespace TelsaTo.Jep
{
    /// <summary>How an operator stands in the text.</summary>
    public enum OperatorKind
    {
        /// <summary>Between two operands: a+b.</summary>
        Binary,
        /// <summary>Before one operand: -a.</summary>
        Prefix,
        /// <summary>A list literal: [a, b].</summary>
        List,
        /// <summary>Element access: a[i].</summary>
        Element
    }

    /// <summary>
    /// An operator: its symbol, the command that computes it and its precedence, higher binding
    /// tighter. The parsers take precedence and associativity from here.
    /// </summary>
    public class Operator
    {
        private PostfixMathCommand pfmc;

        public Operator(string symbol, PostfixMathCommand pfmc, int precedence)
        {
            Symbol = symbol;
            this.pfmc = pfmc;
            Precedence = precedence;
        }

        public string Symbol { get; }

        public int Precedence { get; }

        public OperatorKind Kind { get; init; }

        /// <summary>True for operators that group from the right, such as = and ^.</summary>
        public bool RightAssociative { get; init; }

        public PostfixMathCommand GetPFMC()
        {
            return pfmc;
        }

        public void SetPFMC(PostfixMathCommand pfmc)
        {
            this.pfmc = pfmc;
        }

        public override string ToString()
        {
            return Symbol;
        }
    }
}
