using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Parser;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep
{
    /// <summary>
    /// Builds the nodes of a tree for the parsers and for callers that build trees by hand.
    /// </summary>
    public class NodeFactory
    {
        // Node ids, as the node constructors take them.
        private const int CONSTANT = 0, VARIABLE = 1, FUNCTION = 2, OPERATOR = 3;

        private readonly JepInstance jep;

        public NodeFactory(JepInstance jep)
        {
            this.jep = jep;
        }

        /// <summary>A double becomes a JepDouble, as number literals are.</summary>
        public ASTConstant BuildConstantNode(object value)
        {
            ASTConstant node = new ASTConstant(CONSTANT);
            node.Value = value is double ? new JepDouble((double)value) : value;
            return node;
        }

        /// <summary>
        /// A name not in the variable table is added to it, valued by the default value, when
        /// undeclared variables are allowed, and is a ParseException otherwise.
        /// </summary>
        public ASTVarNode BuildVariableNode(string name)
        {
            Variable v = jep.VarTab.GetVariable(name);
            if (v == null)
            {
                if (!jep.AllowUndeclared) throw new ParseException("Unrecognized symbol \"" + name + "\"");
                v = jep.VarTab.AddVariable(name);
                v.Value = jep.DefaultValue;
            }
            ASTVarNode node = new ASTVarNode(VARIABLE);
            node.Var = v;
            return node;
        }

        /// <summary>A wrong number of arguments for the function is a ParseException.</summary>
        public ASTFunNode BuildFunctionNode(string name, PostfixMathCommand pfmc, params INode[] children)
        {
            if (!pfmc.CheckNumberOfParameters(children.Length))
                throw new ParseException("Function \"" + name + "\" can not take " + children.Length + " arguments");
            ASTFunNode node = new ASTFunNode(FUNCTION);
            node.SetFunction(name, pfmc);
            AddChildren(node, children);
            return node;
        }

        public ASTOpNode BuildOperatorNode(Operator op, params INode[] children)
        {
            ASTOpNode node = new ASTOpNode(OPERATOR);
            node.Op = op;
            AddChildren(node, children);
            return node;
        }

        private static void AddChildren(INode node, INode[] children)
        {
            node.JjtOpen();
            for (int i = 0; i < children.Length; i++) node.JjtAddChild(children[i], i);
        }
    }
}
