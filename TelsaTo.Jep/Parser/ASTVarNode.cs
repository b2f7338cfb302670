namespace TelsaTo.Jep.Parser
{
    /// <summary>A variable; its value is read when the tree is evaluated.</summary>
    public class ASTVarNode : SimpleNode
    {
        public ASTVarNode(int id) : base(id) { }

        public Variable Var { get; set; }

        public string GetName()
        {
            return Var.Name;
        }

        public override object JjtAccept(IParserVisitor visitor, object data)
        {
            return visitor.Visit(this, data);
        }

        public override string ToString()
        {
            return "Variable: \"" + GetName() + "\"";
        }
    }
}
