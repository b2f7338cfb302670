namespace TelsaTo.Jep.Parser
{
    /// <summary>A constant: a number (JepDouble), a string, or any other value.</summary>
    public class ASTConstant : SimpleNode
    {
        public ASTConstant(int id) : base(id) { }

        public object Value { get; set; }

        public override object JjtAccept(IParserVisitor visitor, object data)
        {
            return visitor.Visit(this, data);
        }

        public override string ToString()
        {
            return "Constant: " + Value;
        }
    }
}
