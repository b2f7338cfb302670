using System;
using TelsaTo.Jep.Evaluation;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Operators;
using TelsaTo.Jep.Parser;
using TelsaTo.Jep.Standard;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep
{
    /// <summary>
    /// The entry point of the library: holds the variable, function and operator tables, a
    /// parser, an evaluator and a print visitor, and parses and evaluates expressions with them.
    /// </summary>
    public class JepInstance
    {
        private VariableTable varTab = new VariableTable();
        private FunctionTable funTab = new FunctionTable();
        private readonly OperatorTable opTab = new OperatorTable();
        private readonly NodeFactory nodeFac;
        private PrintVisitor printVisitor = new PrintVisitor();
        private IParser parser;
        private INode lastRootNode;

        /// <summary>
        /// Fills the operator table, the standard functions and the constants true and false, and
        /// uses the standard parser and evaluator.
        /// </summary>
        public JepInstance()
        {
            nodeFac = new NodeFactory(this);
            Parser = new StandardParser();
            Evaluator = new StandardEvaluator();
            AllowUndeclared = true;
            AllowAssignment = true;
            AddStandardFunctions();
            AddConstant("true", true);
            AddConstant("false", false);
        }

        private void AddStandardFunctions()
        {
            AddFunction("sin", new MathFunction(Math.Sin, c => c.Sin()));
            AddFunction("cos", new MathFunction(Math.Cos, c => c.Cos()));
            AddFunction("tan", new MathFunction(Math.Tan, c => c.Tan()));
            AddFunction("asin", new MathFunction(Math.Asin, c => c.Asin()));
            AddFunction("acos", new MathFunction(Math.Acos, c => c.Acos()));
            AddFunction("atan", new MathFunction(Math.Atan, c => c.Atan()));
            AddFunction("sinh", new MathFunction(Math.Sinh, c => c.Sinh()));
            AddFunction("cosh", new MathFunction(Math.Cosh, c => c.Cosh()));
            AddFunction("tanh", new MathFunction(Math.Tanh, c => c.Tanh()));
            AddFunction("asinh", new MathFunction(Math.Asinh, c => c.Asinh()));
            AddFunction("acosh", new MathFunction(Math.Acosh, c => c.Acosh()));
            AddFunction("atanh", new MathFunction(Math.Atanh, c => c.Atanh()));
            AddFunction("log", new MathFunction(Math.Log10, c => c.Log().Mul(1 / Math.Log(10)), true));
            AddFunction("ln", new MathFunction(Math.Log, c => c.Log(), true));
            AddFunction("exp", new MathFunction(Math.Exp, c => c.Exp()));
            AddFunction("sqrt", new MathFunction(Math.Sqrt, c => c.Sqrt(), true));
            AddFunction("abs", new MathFunction(Math.Abs, c => c.Abs()));
            AddFunction("arg", new MathFunction(d => Math.Atan2(0, d), c => c.Arg()));
            AddFunction("cmod", new MathFunction(Math.Abs, c => c.Abs()));
            AddFunction("re", new MathFunction(d => d, c => c.Re));
            AddFunction("im", new MathFunction(d => 0, c => c.Im));
            AddFunction("conj", new MathFunction(d => d, c => c.Conj()));
            AddFunction("pow", new Power());
            AddFunction("atan2", new RealFunction(2, a => Math.Atan2(a[0], a[1])));
            AddFunction("complex", new RealFunction(2, a => new Complex(a[0], a[1])));
            AddFunction("polar", new RealFunction(2, a => new Complex(a[0] * Math.Cos(a[1]), a[0] * Math.Sin(a[1]))));
            AddFunction("binom", new RealFunction(2, a => RealFunction.Binom((int)a[0], (int)a[1])));
            AddFunction("rand", new RealFunction(0, a => Random.Shared.NextDouble()));
            AddFunction("if", new If());
            foreach (string name in new[] { "sum", "avg", "min", "max" }) AddFunction(name, new Aggregate(name));
        }

        public bool ImplicitMul { get; set; }

        /// <summary>When true (the default) an unknown name is added to the variable table while parsing.</summary>
        public bool AllowUndeclared { get; set; }

        /// <summary>When false an assignment is a ParseException.</summary>
        public bool AllowAssignment { get; set; }

        public VariableTable VarTab
        {
            get { return varTab; }
            set { varTab = value; }
        }

        public FunctionTable FunTab
        {
            get { return funTab; }
            set { funTab = value; }
        }

        public OperatorTable OpTab
        {
            get { return opTab; }
        }

        public NodeFactory NodeFac
        {
            get { return nodeFac; }
        }

        public PrintVisitor PrintVisitor
        {
            get { return printVisitor; }
        }

        public IParser Parser
        {
            get { return parser; }
            set
            {
                parser = value;
                parser.Init(this);
            }
        }

        public IEvaluator Evaluator { get; set; }

        /// <summary>The value of variables that parsing creates; null leaves them without one.</summary>
        internal object DefaultValue { get; private set; }

        public void SetDefaultValue(object value)
        {
            DefaultValue = value;
        }

        /// <summary>Each component replaces the part of its kind: parser, evaluator or print visitor.</summary>
        public void SetComponents(IJepComponent[] components)
        {
            foreach (IJepComponent component in components)
            {
                if (component is PrintVisitor) printVisitor = (PrintVisitor)component;
                else if (component is IParser) Parser = (IParser)component;
                else if (component is IEvaluator) Evaluator = (IEvaluator)component;
            }
        }

        public void AddStandardConstants()
        {
            AddConstant("pi", Math.PI);
            AddConstant("e", Math.E);
            AddConstant("i", new Complex(0, 1));
        }

        /// <summary>Adds the variable, or gives an existing one the new value.</summary>
        public void AddVariable(string name, object value)
        {
            varTab.AddVariable(name).Value = value;
        }

        public void AddConstant(string name, object value)
        {
            Variable v = varTab.AddVariable(name);
            v.Value = value;
            v.IsConstant = true;
        }

        public void AddFunction(string name, PostfixMathCommand pfmc)
        {
            funTab.AddFunction(name, pfmc);
        }

        /// <summary>Parses the first statement of the text and keeps its tree for Evaluate().</summary>
        public INode Parse(string text)
        {
            InitMultiParse(text);
            return ContinueParsing();
        }

        public void InitMultiParse(string text)
        {
            parser.Restart(text);
        }

        /// <summary>Parses the next statement, or returns null when there is none left.</summary>
        public INode ContinueParsing()
        {
            return lastRootNode = parser.ContinueParse();
        }

        /// <summary>Evaluates the tree of the last parse.</summary>
        public object Evaluate()
        {
            return Evaluate(lastRootNode);
        }

        public object Evaluate(INode node)
        {
            return Evaluator.Eval(node);
        }

        public string ToString(INode node)
        {
            return printVisitor.ToString(node);
        }

        public string RootNodeToString()
        {
            return ToString(lastRootNode);
        }

        public void PrintLine()
        {
            Console.WriteLine(RootNodeToString());
        }
    }
}
