using System.Text;
using TelsaTo.Jep.Parser;

namespace TelsaTo.Jep
{
    /// <summary>
    /// Prints a tree back as an expression. Brackets are written only where the precedence and
    /// associativity of the operators need them, unless mode FULL_BRACKET is on, which brackets
    /// every operand. Subclasses may override the Visit of a node kind, appending to sb.
    /// </summary>
    public class PrintVisitor : IParserVisitor, IJepComponent
    {
        public const int FULL_BRACKET = 1;

        protected StringBuilder sb;
        private int mode;

        public string ToString(INode node)
        {
            sb = new StringBuilder();
            node.JjtAccept(this, null);
            return sb.ToString();
        }

        public bool GetMode(int testMode)
        {
            return (mode & testMode) != 0;
        }

        public void SetMode(int testMode, bool on)
        {
            mode = on ? mode | testMode : mode & ~testMode;
        }

        public virtual object Visit(ASTConstant node, object data)
        {
            if (node.Value is string) sb.Append('"').Append(((string)node.Value).Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
            else sb.Append(node.Value);
            return data;
        }

        public virtual object Visit(ASTVarNode node, object data)
        {
            sb.Append(node.GetName());
            return data;
        }

        public virtual object Visit(ASTFunNode node, object data)
        {
            sb.Append(node.GetName()).Append('(');
            PrintChildren(node, data);
            sb.Append(')');
            return data;
        }

        public virtual object Visit(ASTOpNode node, object data)
        {
            Operator op = node.GetOperator();
            switch (op.Kind)
            {
                case OperatorKind.List:
                    sb.Append('[');
                    PrintChildren(node, data);
                    sb.Append(']');
                    break;
                case OperatorKind.Element:
                    PrintOperand(node.JjtGetChild(0), op, false, data);
                    sb.Append('[');
                    node.JjtGetChild(1).JjtAccept(this, data);
                    sb.Append(']');
                    break;
                case OperatorKind.Prefix:
                    sb.Append(op.Symbol);
                    PrintOperand(node.JjtGetChild(0), op, true, data);
                    break;
                default:
                    PrintOperand(node.JjtGetChild(0), op, false, data);
                    sb.Append(op.Symbol);
                    PrintOperand(node.JjtGetChild(1), op, true, data);
                    break;
            }
            return data;
        }

        private void PrintChildren(INode node, object data)
        {
            for (int i = 0; i < node.JjtGetNumChildren(); i++)
            {
                if (i > 0) sb.Append(", ");
                node.JjtGetChild(i).JjtAccept(this, data);
            }
        }

        /// <summary>
        /// An operand is bracketed when its operator binds looser than the parent's, or as tightly
        /// but on the side the parent does not group from.
        /// </summary>
        private void PrintOperand(INode child, Operator parent, bool right, object data)
        {
            Operator op = child is ASTOpNode ? ((ASTOpNode)child).GetOperator() : null;
            bool brackets = GetMode(FULL_BRACKET) || op != null && op.Kind != OperatorKind.List
                && (op.Precedence < parent.Precedence || op.Precedence == parent.Precedence && right != parent.RightAssociative);
            if (brackets) sb.Append('(');
            child.JjtAccept(this, data);
            if (brackets) sb.Append(')');
        }
    }
}
