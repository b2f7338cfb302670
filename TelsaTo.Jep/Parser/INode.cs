namespace TelsaTo.Jep.Parser
{
    /// <summary>A node of a parsed tree.</summary>
    public interface INode
    {
        /// <summary>Called before children are added.</summary>
        void JjtOpen();

        /// <summary>Sets child i, growing the children as needed.</summary>
        void JjtAddChild(INode node, int i);

        INode JjtGetChild(int i);

        int JjtGetNumChildren();

        /// <summary>Calls the visitor's Visit for this node's kind.</summary>
        object JjtAccept(IParserVisitor visitor, object data);
    }

    /// <summary>Visits each kind of node, as PrintVisitor does.</summary>
    public interface IParserVisitor
    {
        object Visit(ASTConstant node, object data);
        object Visit(ASTVarNode node, object data);
        object Visit(ASTFunNode node, object data);
        object Visit(ASTOpNode node, object data);
    }
}
