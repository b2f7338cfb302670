using TelsaTo.Jep.Functions;

namespace TelsaTo.Jep.Parser
{
    /// <summary>
    /// An operator applied to its children. The command is read from the operator each time, so
    /// Operator.SetPFMC also changes trees parsed before.
    /// </summary>
    public class ASTOpNode : ASTFunNode
    {
        public ASTOpNode(int id) : base(id) { }

        public Operator Op { get; set; }

        public Operator GetOperator()
        {
            return Op;
        }

        public override string GetName()
        {
            return Op.Symbol;
        }

        public override PostfixMathCommand GetPFMC()
        {
            return Op.GetPFMC();
        }

        public override object JjtAccept(IParserVisitor visitor, object data)
        {
            return visitor.Visit(this, data);
        }

        public override string ToString()
        {
            return "Operator: \"" + GetName() + "\"";
        }
    }
}
