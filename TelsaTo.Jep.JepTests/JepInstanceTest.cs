/*
 * NUnit tests of JepInstance, each run on a new instance that Init builds with ImplicitMul on and
 * the constants pi, e and i. They register a function and swap the print visitor, evaluator and
 * parser. Trees from reparsed printed text and from the configurable parser must match the
 * standard parser's trees. Further tests check which inputs raise parse or evaluation errors and
 * which value types results have. Tree equality is judged by JepTest's compareRecursive, which
 * ignores variable values.
 */
using System;
using TelsaTo.Jep.ConfigurableParser;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Parser;
using TelsaTo.Jep.Reals;
using TelsaTo.Jep.Types;
using NUnit.Framework;

namespace TelsaTo.Jep.JepTests
{
    [TestFixture]
    public class JepInstanceTest
    {
        private JepInstance jep;

        [SetUp]
        public void Init()
        {
            jep = new JepInstance();
            jep.ImplicitMul = true;
            jep.AddStandardConstants();
        }

        /// <summary>The console program's expression: add under a name of its own takes any number of arguments.</summary>
        [Test]
        public void AddRegisteredUnderItsOwnNameSumsSixArguments()
        {
            // The standard table has no add, so it is registered first; 1+2+3+4+5+6 = 21 prints as
            // 21.0.
            jep.FunTab.AddFunction("add", new Add());
            jep.Parse("add(1,2,3,4,5,6)");
            Assert.AreEqual("21.0", jep.Evaluate().ToString());
        }

        /// <summary>
        /// Prints each constant's value inside angle brackets and leaves every other kind of node
        /// to the base class.
        /// </summary>
        private class BracketPrintVisitor : PrintVisitor
        {
            public override object Visit(ASTConstant node, object data)
            {
                sb.Append('<').Append(node.Value).Append('>');
                return data;
            }
        }

        [Test]
        public void SetComponentsPrintVisitorPrintsTheRootNode()
        {
            // SetComponents checks for a PrintVisitor first, so only the printer is replaced while
            // the parser and evaluator stay; x+2 then prints as x+<2.0>.
            jep.SetComponents(new IJepComponent[] { new BracketPrintVisitor() });
            jep.Parse("x+2");
            Assert.AreEqual("x+<2.0>", jep.RootNodeToString());
        }

        [Test]
        public void PrintedExpressionsParseToTheSameTree()
        {
            // Pairs such as (2^3)^4 and 2^3^4, or a-(b-c), only round-trip if the printer keeps
            // the brackets the tree needs.
            string[] exprs = { "a-(b-c)", "a/(b*c)", "(2^3)^4", "2^3^4", "(-x)^2", "-(a+b)", "2^-3", "a=b=c",
                               "(a||b)&&c", "!(a==b)", "[1,[2,3]][2][1]", "(a+b)[1]", "sin(x)cos(x)", "\"a\\\"b\\\\\"" };
            foreach (string expr in exprs)
            {
                INode n = jep.Parse(expr);
                string printed = jep.ToString(n);
                Assert.IsTrue(new JepTest().compareRecursive(n, jep.Parse(printed)), expr + " printed as " + printed);
            }
        }

        [Test]
        public void ConfigurableParserBuildsTheStandardTrees()
        {
            string[] exprs = { "x^2y", "-x y", "2^-3", "3---2", "x(x-1)", "(x+1)(x-1)", "a=b=c", "x2 != 4 && !y || z",
                               "x[2]=[1,\"s\\\"\"][1]", "if(x>=3, sin(x), 1.5e-3) // c", "x/* c */*y" };
            foreach (string expr in exprs)
            {
                INode standard = jep.Parse(expr);
                jep.Parser = new StandardConfigurableParser();
                INode configured = jep.Parse(expr);
                // Setting Parser calls its Init; the standard parser is put back so the next
                // expression's first parse uses it again.
                jep.Parser = new StandardParser();
                Assert.IsTrue(new JepTest().compareRecursive(standard, configured), expr);
            }
        }

        [Test]
        public void RealEvaluatorRefusesValuesThatAreNotReal()
        {
            jep.Evaluator = new RealEvaluator();
            // The comparison is expected as the number 1.0; the four inputs after it give a
            // complex value, a string and a list.
            Assert.AreEqual(1.0, jep.Evaluate(jep.Parse("2>1")));
            foreach (string expr in new[] { "sqrt(-1)", "i", "\"s\"", "[1]" })
                Assert.Throws<EvaluationException>(() => jep.Evaluate(jep.Parse(expr)), expr);
        }

        [Test]
        public void EvaluationErrors()
        {
            jep.Parse("x=[1,2]");
            // Evaluating the assignment stores [1,2] in x; that x[0] and x[3] fail fits indices 1
            // and 2.
            jep.Evaluate();
            foreach (string expr in new[] { "x+[1]", "x*x", "x[0]", "x[3]", "x[1.5]", "x[3]=1", "\"a\"-1", "1<\"a\"", "undefined" })
                Assert.Throws<EvaluationException>(() => jep.Evaluate(jep.Parse(expr)), expr);
        }

        [Test]
        public void ParseErrors()
        {
            // Catch, unlike Throws, also accepts exception types derived from ParseException.
            foreach (string expr in new[] { "pi=3", "1=2", "x+1=2", "\"abc", "/* c", "x # y", "f(1,2", "[1,2", "sin(1,2)", "rand(1)", "1 2)" })
                Assert.Catch<ParseException>(() => jep.Parse(expr), expr);
            jep.InitMultiParse("x=1; )");
            Assert.IsNotNull(jep.ContinueParsing());
            // x=1 parses as the first statement; the stray ) fails on the second call.
            Assert.Catch<ParseException>(() => jep.ContinueParsing());
        }

        [Test]
        public void ArithmeticKeepsTheTypeOfItsOperands()
        {
            jep.AddVariable("d", 2.0);
            Assert.IsInstanceOf(typeof(JepDouble), jep.Evaluate(jep.Parse("-(2*3-1)/4")));
            Assert.IsInstanceOf(typeof(double), jep.Evaluate(jep.Parse("d*3")));
            // The test expects a Complex even though i-i cancels to zero.
            Assert.IsInstanceOf(typeof(Complex), jep.Evaluate(jep.Parse("d+i-i")));
            // i*i+3 is the Complex 2+0i, which doubles to (4.0, 0.0), while 2*2 gives 4.0.
            Assert.AreEqual("[(4.0, 0.0), 4.0]", jep.Evaluate(jep.Parse("[i*i+3, 2]*2")).ToString());
            Assert.AreEqual("[[0.5]]", jep.Evaluate(jep.Parse("1/[[2]]")).ToString());
        }
    }
}
