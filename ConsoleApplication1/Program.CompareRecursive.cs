using TelsaTo.Jep.Parser;

namespace ConsoleApplication1
{
    partial class Program
    {
        /// <summary>
        /// Compares two trees node by node, as JepTest does: constants by value, variables by name,
        /// operators by the Operator, functions by name and command; values of variables are not
        /// compared.
        /// </summary>
        public bool compareRecursive(INode node1, INode node2)
        {
            if (node1.JjtGetNumChildren() != node2.JjtGetNumChildren()) return false;
            if (node1 is ASTConstant)
                return node2 is ASTConstant && ((ASTConstant)node1).Value.Equals(((ASTConstant)node2).Value);
            if (node1 is ASTVarNode)
                return node2 is ASTVarNode && ((ASTVarNode)node1).GetName().Equals(((ASTVarNode)node2).GetName());
            if (node1 is ASTOpNode)
            {
                if (!(node2 is ASTOpNode) || !((ASTOpNode)node1).GetOperator().Equals(((ASTOpNode)node2).GetOperator())) return false;
            }
            else if (node1 is ASTFunNode)
            {
                if (!(node2 is ASTFunNode) || !((ASTFunNode)node1).GetName().Equals(((ASTFunNode)node2).GetName())
                    || ((ASTFunNode)node1).GetPFMC() != ((ASTFunNode)node2).GetPFMC()) return false;
            }
            else return false;
            for (int i = 0; i < node1.JjtGetNumChildren(); ++i)
                if (!compareRecursive(node1.JjtGetChild(i), node2.JjtGetChild(i))) return false;
            return true;
        }
    }
}
