/*
 * Holds a call's name and command as SetFunction stores them. The getters are virtual so that
 * ASTOpNode can answer from its Operator instead.
 */
using TelsaTo.Jep.Functions;

namespace TelsaTo.Jep.Parser
{
    /// <summary>A function applied to its children.</summary>
    public class ASTFunNode : SimpleNode
    {
        private string name;
        private PostfixMathCommand pfmc;

        public ASTFunNode(int id) : base(id) { }

        public void SetFunction(string name, PostfixMathCommand pfmc)
        {
            this.name = name;
            this.pfmc = pfmc;
        }

        public virtual string GetName()
        {
            return name;
        }

        /// <summary>
        /// Returns null until SetFunction has run; NodeFactory sets it right after construction.
        /// </summary>
        public virtual PostfixMathCommand GetPFMC()
        {
            return pfmc;
        }

        public override object JjtAccept(IParserVisitor visitor, object data)
        {
            return visitor.Visit(this, data);
        }

        public override string ToString()
        {
            return "Function: \"" + GetName() + "\"";
        }
    }
}
