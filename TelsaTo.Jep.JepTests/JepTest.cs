/*
 * Runs NUnit tests against the JepInstance expression parser and evaluator, covering numbers,
 * strings, logic, NaN, complex values, functions, lists, assignment, implicit multiplication,
 * comments and multi-statement input. Init builds a fresh instance before every test, so changes a
 * test makes to tables, options or operators do not carry into other tests. The value helpers
 * parse a string, evaluate the tree, unwrap a JepDouble result to its double and compare it with
 * the expected value, printing a success or error line before asserting. compareRecursive and
 * assertEqNodes compare parsed trees against trees built by hand through the NodeFactory. Several
 * tests call Evaluate() with no argument and rely on it evaluating the most recently parsed
 * expression; the multi-statement tests rely on InitMultiParse being called before
 * ContinueParsing, which returns null once the input is used up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TelsaTo.Jep;
using TelsaTo.Jep.Types;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Misc;
using TelsaTo.Jep.Parser;
using TelsaTo.Jep.Evaluation;
using NUnit.Framework;

namespace TelsaTo.Jep.JepTests
{
    /// <summary>
    /// NUnit runs the Init method before each test, so every test starts with its own JepInstance
    /// in the jep field.
    /// </summary>
    [TestFixture]
    public class JepTest
    {
        public const bool PRINT_RESULTS = true;

        /// <summary>
        /// Logical and comparison results are compared against these two fields with Equals, so the
        /// tests expect those operators to produce C# bool values rather than 1.0 or 0.0.
        /// </summary>
        private bool myTrue = true;
        private bool myFalse = false;

        /// <summary>
        /// Protected, so a derived fixture can reuse the helpers against the same instance that
        /// Init creates.
        /// </summary>
        protected JepInstance jep;

        /// <summary>
        /// Implicit multiplication must be on for expressions such as "2x", "4 atan2(1,1)" and
        /// "x^2y"; the standard constants supply pi and i, which testEvaluate and testComplex use.
        /// </summary>
        [SetUp]
        public void Init()
        {
            jep = new JepInstance();
            jep.ImplicitMul = true;
            jep.AddStandardConstants();
        }

        protected void printTestHeader(string str)
        {
            System.Console.WriteLine("\n\n------------------------------------------------------------------------");
            System.Console.WriteLine("Running \"" + str + "\"\n");
        }

        /// <summary>
        /// Expected values have to be boxed with a matching type: the evaluator's numeric results
        /// are compared with doubles such as 3.0, while logical results are compared with the bool
        /// fields.
        /// </summary>
        protected void valueTest(string expr, object expected)
        {
            INode n = jep.Parse(expr);
            object act = jep.Evaluate(n);
            myAssertEquals(expr, expected, act);
        }

        /// <summary>
        /// Returns the raw result without unwrapping JepDouble, so callers that test "is double"
        /// see the runtime type the evaluator produced.
        /// </summary>
        protected object calcValue(INode node)
        {
            return jep.Evaluate(node);
        }

        protected object calcValue(string expr)
        {
            INode n = jep.Parse(expr);
            return calcValue(n);
        }

        /// <summary>
        /// Unwraps a JepDouble to its DoubleValue so that, for example, "1+2" compares equal to the
        /// boxed double 3.0; every other result type is compared as it is.
        /// </summary>
        protected void myAssertEquals(string msg, object expected, object act)
        {
            object actual = null;
            if (act is JepDouble) actual = ((JepDouble)act).DoubleValue;
            else actual = act;

            // This Equals check only decides whether the console error line is printed; whether
            // the test passes is decided by the AreEqual call that follows, which throws on a
            // mismatch.
            if (! actual.Equals(expected)) System.Console.WriteLine("Error: '" + msg + "' is '" + actual + "' should be '" + expected + "'");
            NUnit.Framework.Assert.AreEqual(expected, actual, "<" + msg + ">");
            
            
            // Reached only when AreEqual did not throw, so a success line is never printed after a
            // failed comparison.
            System.Console.WriteLine("Success: Value of \"" + msg + "\" is " + actual);
            
        }

        /// <summary>
        /// Only a boxed double can pass; a result of any other runtime type, a JepDouble included,
        /// fails without its value ever being checked for NaN.
        /// </summary>
        public void myAssertNaN(string msg, object actual)
        {
            if (actual is double)
            {

                // IsNaN is required here because NaN never compares equal to anything, itself
                // included.
                if (Double.IsNaN((double)actual))
                {
                    System.Console.WriteLine("Success: Value of \"" + msg + "\" is " + actual);
                }
                else
                {
                    System.Console.WriteLine("Error: \"" + msg + "\" is '" + actual + "' should be NaN");
                    NUnit.Framework.Assert.Fail("<" + msg + "> is " + actual + " should be NaN");
                }
            }
            else
            {
                System.Console.WriteLine("Error: '" + msg + "' is '" + actual + "' should be 'NaN'");
                NUnit.Framework.Assert.Fail("<" + msg + ">");
            }
        }

        public void valueTestNaN(string expr)
        {
            object act = this.calcValue(expr);
            myAssertNaN(expr, act);
        }

        /// <summary>
        /// Compares the ToString text of the result, so for lists the printed format, such as
        /// "[4.0, 3.0]", is what the tests check.
        /// </summary>
        public void valueTestString(string expr, string expected)
        {
            object act = this.calcValue(expr);
            myAssertEquals(expr, expected, act.ToString());
        }

        /// <summary>
        /// The cast to Complex throws if the result has any other type, which fails the test with
        /// an exception instead of the assertion message built below.
        /// </summary>
        public void complexValueTest(string expr, Complex expected, double tol)
        {
            object act = this.calcValue(expr);
            // IsEqual compares within the tolerance tol, so results such as polar(2,pi/2), whose
            // real part is only close to zero, can still match 0+2i.
            if (expected.IsEqual((Complex)act, tol))
            {
                System.Console.WriteLine("Success value of \"" + expr + "\" is " + act);
            }
            else
            {
                System.Console.WriteLine("Error value of \"" + expr + "\" is " + act + " should be " + expected);
                NUnit.Framework.Assert.Fail("<" + expr + "> expected: <" + expected + "> but was <" + act + ">");
            }

        }

        /// <summary>
        /// Tolerance variant: the result must be a boxed double and must differ from the expected
        /// value by strictly less than tol; for example cos(pi/3) passes against 0.5 with tol 1E-8.
        /// </summary>
        public void valueTest(string expr, double expected, double tol)
        {
            object act = this.calcValue(expr);

            if (act is double)
            {
                double d = (double)act;

                if (Math.Abs(d - expected) < tol)
                {
                    System.Console.WriteLine("Success value of \"" + expr + "\" is " + act);
                }
                else
                {
                    System.Console.WriteLine("Error value of \"" + expr + "\" is " + act + " should be " + expected);
                    // Reports the mismatch through NUnit's delta comparison so the failure message
                    // shows both values.
                    NUnit.Framework.Assert.AreEqual(expected, d, tol, expr);
                }
            }
            else
            {
                System.Console.WriteLine("Error value of \"" + expr + "\" is " + act + " should be " + expected);
                NUnit.Framework.Assert.Fail("<" + expr + "> expected: <" + expected + "> but was <" + act + ">");
            }


        }

        /// <summary>
        /// The nodeTest overloads are chosen by the static type of the second argument: an Operator
        /// picks the operator-node check, a string the function-name check, a Variable the variable
        /// check, and any other static type, object included, the constant check.
        /// </summary>
        public static void nodeTest(INode n, Operator op)
        {
            NUnit.Framework.Assert.IsTrue(n is ASTOpNode, "Node " + n + "should have been an ASTOpNode");
            NUnit.Framework.Assert.AreEqual(op, ((ASTOpNode)n).GetOperator());
        }

        public static void nodeTest(INode n, string name)
        {
            NUnit.Framework.Assert.IsTrue(n is ASTFunNode, "Node " + n + "should have been an ASTFunNode");
            NUnit.Framework.Assert.AreEqual(name, ((ASTFunNode)n).GetName());
        }

        public static void nodeTest(INode n, Variable v)
        {
            NUnit.Framework.Assert.IsTrue(n is ASTVarNode, "Node " + n + "should have been an ASTVarNode");
            NUnit.Framework.Assert.AreEqual(v, ((ASTVarNode)n).Var);
        }

        public static void nodeTest(INode n, object v)
        {
            NUnit.Framework.Assert.IsTrue(n is ASTConstant, "Node " + n + "should have been an ASTConstant node");
            NUnit.Framework.Assert.AreEqual(v, ((ASTConstant)n).Value);
        }

        /// <summary>
        /// Compares two nodes recurively to see weather they have the same name.  Does not
        /// compare variable values.  Note: this is not the same as equals as this method does
        /// not define a strict mathematical definition.
        /// </summary>
        /// <param name="node1"></param>
        /// <param name="node2"></param>
        /// <returns></returns>
        public bool compareRecursive(INode node1, INode node2)
        {
            // Checking the child counts first rejects nodes of different arity before any
            // type-specific test runs.
            if (node1.JjtGetNumChildren() != node2.JjtGetNumChildren()) return false;

            if (node1 is ASTConstant)
            {
                if (node2 is ASTConstant)
                {
                    // Constants match when the first node's Value reports Equals with the
                    // second's.
                    return ((ASTConstant)node1).Value.Equals(((ASTConstant)node2).Value);
                }
                else return false;
            }
            else if (node1 is ASTVarNode)
            {
                if (node2 is ASTVarNode)
                {
                    // Variables are matched by name only, so two trees still match when their
                    // variables hold different values.
                    return ((ASTVarNode)node1).GetName().Equals(((ASTVarNode)node2).GetName());
                }
                else return false;
            }
            else if (node1 is ASTOpNode)
            {
                if (node2 is ASTOpNode)
                {
                    // Operators must be Equal and all children must match in order, so x*y and y*x
                    // are reported as different.
                    if (!((ASTOpNode)node1).GetOperator().Equals(((ASTOpNode)node2).GetOperator())) return false;

                    for (int i = 0; i < node1.JjtGetNumChildren(); ++i)
                    {
                        if (!compareRecursive(node1.JjtGetChild(i), node2.JjtGetChild(i))) return false;
                    }
                    return true;
                }
                else return false;
            }
            else if (node1 is ASTFunNode)
            {
                if (node2 is ASTFunNode)
                {
                    if (!((ASTFunNode)node1).GetName().Equals(((ASTFunNode)node2).GetName())) return false;

                    // Function nodes must also have PFMC values that compare the same under !=, in
                    // addition to a matching name and matching children.
                    if (((ASTFunNode)node1).GetPFMC() != ((ASTFunNode)node2).GetPFMC()) return false;

                    for (int i = 0; i < node1.JjtGetNumChildren(); ++i)
                    {
                        if (!compareRecursive(node1.JjtGetChild(i), node2.JjtGetChild(i))) return false;
                    }
                    return true;
                }
                else return false;

            }

            // Node types other than the four handled above never match, even when both nodes are
            // of the same other type.
            return false;
        }

        /// <summary>
        /// Turns on FULL_BRACKET only while reporting a mismatch, then restores the caller's
        /// setting. The assertion message itself is built after that restore.
        /// </summary>
        public void assertEqNodes(string s, INode expected, INode actual)
        {
            // The comparison is done before the print mode changes, so the bracket setting has no
            // effect on the result.
            bool result = compareRecursive(expected, actual);

            bool oldMode = jep.PrintVisitor.GetMode(PrintVisitor.FULL_BRACKET);
            jep.PrintVisitor.SetMode(PrintVisitor.FULL_BRACKET, true);

            if (!result)
            {
                System.Console.Write("Parse: ");
                // Removes whitespace after '>' and before '<' in the source text before printing
                // it; for example "a >  b" is printed as "a >b".
                System.Console.WriteLine(Regex.Replace(Regex.Replace(s, ">\\s+", ">"), "\\s+<", "<"));
                System.Console.WriteLine("actual:\t\t" + jep.ToString(actual));
                if (!result) System.Console.WriteLine("expected:\t" + jep.ToString(expected));
            }

            jep.PrintVisitor.SetMode(PrintVisitor.FULL_BRACKET, oldMode);

            NUnit.Framework.Assert.IsTrue(result, "expected: " + jep.ToString(expected) + " actual: " + jep.ToString(actual));
        }

        [Test]
        public void testSimpleSum()
        {
            printTestHeader("Testing very simple sums...");
            // "2*6+3" gives 15 rather than 21, so multiplication must bind tighter than addition.
            valueTest("1+2", 3.0);
            valueTest("2*6+3", 15.0);
            valueTest("2*(6+3)", 18.0);
        }

        [Test]
        public void testEvaluate()
        {
            printTestHeader("Testing evaluation results...");
            // A numeric literal evaluates to a JepDouble, the constant i to a Complex, and a
            // quoted literal to a plain string without its quotes.
            object o = jep.Evaluate(jep.Parse("2.1345"));
            Assert.IsInstanceOf(typeof(JepDouble), o);
            Assert.AreEqual(2.1345, ((JepDouble)o).DoubleValue);

            o = jep.Evaluate(jep.Parse("i"));
            Assert.IsInstanceOf(typeof(Complex), o);
            Assert.IsTrue(o.Equals(new Complex(0, 1)));

            o = jep.Evaluate(jep.Parse("\"asdf\""));
            Assert.IsInstanceOf(typeof(string), o);
            Assert.AreEqual("asdf", o);
        }

        [Test]
        public void testChangeVariable()
        {
            // x is declared before "x" is parsed, so the parse does not depend on whether
            // undeclared names are allowed.
            jep.AddVariable("x", new Complex(0, 0));

            try
            {
                jep.Parse("x");
            }
            catch (ParseException)
            {
                NUnit.Framework.Assert.Fail("Exception occured");
            }

            object o;

            try
            {
                // Evaluate() with no argument evaluates the tree parsed by the last Parse call,
                // here "x".
                o = jep.Evaluate();
            }
            catch (Exception e)
            {
                NUnit.Framework.Assert.Fail("Exception occured" + e.Message);
                return;
            }

            NUnit.Framework.Assert.IsTrue(o is Complex);
            Complex c = (Complex)o;
            NUnit.Framework.Assert.IsTrue(c.Re == 0);
            NUnit.Framework.Assert.IsTrue(c.Im == 0);

            // Adding x again replaces its value, and the tree parsed earlier sees the new value
            // 1+1i without being parsed again.
            jep.AddVariable("x", new Complex(1, 1));

            try
            {
                o = jep.Evaluate();
            }
            catch (Exception)
            {
                NUnit.Framework.Assert.Fail("Exception occured");
                return;
            }

            NUnit.Framework.Assert.IsTrue(o is Complex);
            c = (Complex)o;
            NUnit.Framework.Assert.IsTrue(c.Re == 1);
            NUnit.Framework.Assert.IsTrue(c.Im == 1);
        }

        [Test]
        public void testSetAllowUndeclared()
        {
            printTestHeader("Testing AllowedUndeclared options...");
            // The table is cleared so that afterwards the only entry can be the one that parsing
            // "x" creates; the size check then expects exactly one variable.
            jep.VarTab.Clear();
            jep.AllowUndeclared = true;

            try
            {
                jep.Parse("x");
            }
            catch (ParseException ex)
            {
                NUnit.Framework.Assert.Fail("Exception occurred " + ex.Message);
            }

            VariableTable vt = jep.VarTab;
            NUnit.Framework.Assert.IsTrue(vt.Size() == 1);
            NUnit.Framework.Assert.IsTrue(vt.GetVariable("x") != null);

            try
            {
                // x now exists but has no value, so evaluating it is expected to throw an
                // EvaluationException.
                jep.Evaluate();
                NUnit.Framework.Assert.Fail("Exception should have been thrown when trying to evaluate a declared but undefined variable");
            }
            catch (EvaluationException)
            {
            }

            // After a default value is set, the undeclared y created by the next parse evaluates
            // to 0.0; this assertion compares the raw result with the boxed double, with no
            // JepDouble unwrapping.
            jep.SetDefaultValue(0.0);
            jep.Parse("y");
            object o = jep.Evaluate();
            NUnit.Framework.Assert.AreEqual(0.0, o, "Value of y using default value");
            jep.VarTab.Clear();
            jep.AddVariable("x", 1.0);

            // With undeclared names disallowed, an unknown name such as p must be rejected at
            // parse time rather than at evaluation.
            jep.AllowUndeclared = false;
            try
            {
                jep.Parse("p");
                NUnit.Framework.Assert.Fail("A ParseException should have been thrown creating variable 'p'.");
            }
            catch (ParseException)
            {
            }
        }

        [Test]
        public void testNumbers()
        {
            printTestHeader("Testing Numbers...");
            // Covers leading and trailing decimal points, signs and exponent forms. Because 0.0
            // and -0.0 compare equal as doubles, the checks on "-0" and "-0.0" pass whether or not
            // the sign of zero is kept.
            valueTest("0", 0.0);
            valueTest("0.", 0.0);
            valueTest(".0", 0.0);
            valueTest("0.0", 0.0);
            valueTest("-0", -0.0);
            valueTest("-0.0", -0.0);
            valueTest("1", 1.0);
            valueTest("1.", 1.0);
            valueTest("1.0", 1.0);
            valueTest("-1", -1.0);
            valueTest("-1.", -1.0);
            valueTest("-1.0", -1.0);
            valueTest("1.5", 1.5);
            valueTest(".5", 0.5);
            valueTest("0.5", 0.5);
            valueTest("-1.5", -1.5);
            valueTest("-.5", -0.5);
            valueTest("-0.5", -0.5);
            // Comparison is exact, so the literal conversion must give the same double as the C#
            // literal; for example "5e-2" has to equal 0.05, and "e" and "E" must be read the same
            // way.
            valueTest("5e2", 500.0);
            valueTest("5E2", 500.0);
            valueTest("5e-2", 0.05);
            valueTest("5e-2", 0.05);
            valueTest("-5e2", -500.0);
            valueTest("-5E2", -500.0);
            valueTest("-5e-2", -0.05);
            valueTest("-5e-2", -0.05);
            valueTest(".5e3", 500.0);
            valueTest(".5E3", 500.0);
            valueTest(".5e-1", 0.05);
            valueTest(".5e-1", 0.05);
            valueTest("-.5e3", -500.0);
            valueTest("-.5E3", -500.0);
            valueTest("-.5e-1", -0.05);
            valueTest("-.5e-1", -0.05);
            valueTest("0.5e3", 500.0);
            valueTest("0.5E3", 500.0);
            valueTest("0.5e-1", 0.05);
            valueTest(".5e-1", 0.05);

            valueTest("-.5e3", -500.0);
            valueTest("-.5E3", -500.0);
            valueTest("-.5e-1", -0.05);
            valueTest("-.5e-1", -0.05);
            valueTest("1.5e3", 1500.0);
            valueTest("1.5E3", 1500.0);
            valueTest("1.5e-1", 0.15);
            valueTest("1.5e-1", 0.15);
            valueTest("-1.5e3", -1500.0);
            valueTest("-1.5E3", -1500.0);
            valueTest("-1.5e-1", -0.15);
            valueTest("-1.5e-1", -0.15);
        }

        [Test]
        public void testStrings()
        {
            printTestHeader("Testing strings...");
            // An empty literal gives the empty string, sum of two strings concatenates them ("a"
            // and "b" give "ab"), and the escape sequences for quote, backspace, form feed,
            // newline, carriage return and tab decode to the matching control characters.
            valueTest("\"\"", "");
            valueTest("\"a\"", "a");
            valueTest("\"abcdefghijklmnopqrstuvwxyz\"", "abcdefghijklmnopqrstuvwxyz");
            valueTest("sum(\"a\",\"b\")", "ab");
            valueTest("\"a\\\"b\"", "a\"b");
            valueTest("\"A\\bB\\fC\\nD\\rE\\tF\"", "A\bB\fC\nD\rE\tF");
            // An assignment returns the value it assigned, so "A=\"1\"" evaluates to "1"; the last
            // line then compares both strings with == and combines the two bools with &&.
            valueTest("A=\"1\"", "1");
            valueTest("B=\"2\"", "2");
            valueTest("(A==\"1\")&&(B==\"2\")", myTrue);
        }

        [Test]
        public void testLogical()
        {
            printTestHeader("Testing logical operations");
            // T and F are assigned the numbers 1 and 0; ! applied to any non-zero number,
            // including 5 and -5, is expected to give false, and "-0==0" is expected to give true.
            valueTest("T=1", 1.0);
            valueTest("F=0", 0.0);
            valueTest("!T", myFalse);
            valueTest("!F", myTrue);
            valueTest("!5", myFalse);
            valueTest("-0==0", myTrue);
            valueTest("!-5", myFalse);
            valueTest("T&&T", myTrue);
            valueTest("T&&F", myFalse);
            valueTest("F&&T", myFalse);
            valueTest("F&&F", myFalse);
            valueTest("T||T", myTrue);
            valueTest("T||F", myTrue);
            valueTest("F||T", myTrue);
            valueTest("F||F", myFalse);

            //Testing And and Or distributivity
            calcValue("a=F");
            calcValue("b=F");
            calcValue("c=F");

            // Both distributive laws are checked for each of the eight combinations of a, b and c;
            // each side evaluates to a bool, and == on the two bools must give true every time.
            valueTest("(a&&(b||c)) == ((a&&b)||(a&&c))", myTrue);
            valueTest("(a||(b&&c)) == ((a||b)&&(a||c))", myTrue);

            calcValue("a=F");
            calcValue("b=F");
            calcValue("c=T");

            valueTest("(a&&(b||c)) == ((a&&b)||(a&&c))", myTrue);
            valueTest("(a||(b&&c)) == ((a||b)&&(a||c))", myTrue);

            calcValue("a=F");
            calcValue("b=T");
            calcValue("c=F");

            valueTest("(a&&(b||c)) == ((a&&b)||(a&&c))", myTrue);
            valueTest("(a||(b&&c)) == ((a||b)&&(a||c))", myTrue);

            calcValue("a=F");
            calcValue("b=T");
            calcValue("c=T");

            valueTest("(a&&(b||c)) == ((a&&b)||(a&&c))", myTrue);
            valueTest("(a||(b&&c)) == ((a||b)&&(a||c))", myTrue);

            calcValue("a=T");
            calcValue("b=F");
            calcValue("c=F");

            valueTest("(a&&(b||c)) == ((a&&b)||(a&&c))", myTrue);
            valueTest("(a||(b&&c)) == ((a||b)&&(a||c))", myTrue);

            calcValue("a=T");
            calcValue("b=F");
            calcValue("c=T");

            valueTest("(a&&(b||c)) == ((a&&b)||(a&&c))", myTrue);
            valueTest("(a||(b&&c)) == ((a||b)&&(a||c))", myTrue);

            calcValue("a=T");
            calcValue("b=T");
            calcValue("c=F");

            valueTest("(a&&(b||c)) == ((a&&b)||(a&&c))", myTrue);
            valueTest("(a||(b&&c)) == ((a||b)&&(a||c))", myTrue);

            calcValue("a=T");
            calcValue("b=T");
            calcValue("c=T");

            valueTest("(a&&(b||c)) == ((a&&b)||(a&&c))", myTrue);
            valueTest("(a||(b&&c)) == ((a||b)&&(a||c))", myTrue);

            // True/False constants
            jep.VarTab.Remove("true");
            jep.VarTab.Remove("false");
            // The names are removed first so that true and false resolve to the constants added
            // here, which hold the bool fields.
            jep.AddConstant("true", myTrue);
            jep.AddConstant("false", myFalse);

            valueTest("true", myTrue);
            valueTest("false", myFalse);

            valueTest("!true", myFalse);
            valueTest("!false", myTrue);

            valueTest("true==true", myTrue);
            valueTest("false==false", myTrue);
            valueTest("true==false", myFalse);
            valueTest("true==true&&false==false", myTrue);

            // Testing procedural uses of logical
            valueTest("if(true==true&&false==false,6,7)", 6.0);
            // if also accepts a bool condition: "false&&true" is false, so the third argument, 7,
            // is chosen.
            valueTest("if(false&&true,6,7)", 7.0);
            valueTest("if(true&&false==false,6,7)", 6.0);
            valueTest("if((true&&true)==true,6,7)", 6.0);
            valueTest("if((!false)==true,6,7)", 6.0);
        }

        [Test]
        public void testNaN()
        {
            printTestHeader("Testing for NaN");
            // oz is 1/0, that is infinity. This block only writes to the console and asserts
            // nothing.
            double one = 1.0, zero = 0.0;
            double oz = one / zero;
            if (oz < 2.0)
                Console.WriteLine("1/0<2 is true");
            else
                Console.WriteLine("1/0<2 is false");
            // x is bound to NaN, so each function and arithmetic result that uses it must also be
            // NaN, and x!=x must be true while x==x is false.
            jep.AddVariable("x", Double.NaN);
            Console.WriteLine("x=NaN");

            valueTestNaN("ln(x)");
            valueTestNaN("log(x)");
            valueTestNaN("sin(x)");
            valueTestNaN("x+x");
            valueTest("x!=x", myTrue);
            valueTest("x==x", myFalse);

            jep.AddVariable("y", Double.NaN);
            
            // These two evaluations are only printed; nothing is asserted about them.
            INode n = jep.Parse("x+5");
            Console.WriteLine(this.calcValue(n));
            n = jep.Parse("y");
            Console.WriteLine(this.calcValue(n));
            // Every equality comparison involving NaN is false, including "y == y" for the second
            // NaN variable and "x == 0/0".
            valueTest("x == x+5", myFalse);
            valueTest("x == 0/0", myFalse);
            valueTest("x == x", myFalse);
            valueTest("x == 0 * x", myFalse);
            valueTest("x == 5", myFalse);
            valueTest("x == y", myFalse);
            valueTest("y == y", myFalse);

            Console.WriteLine("Set x to Double(5)");
            // Rebinding x replaces NaN with 5.0; "x == x+5" stays false only because 5 differs
            // from 10, while "x == x" becomes true.
            jep.AddVariable("x", 5.0);
            valueTest("x == x+5", myFalse);
            valueTest("x == x", myTrue);
        }

        [Test]
        public void testComplex()
        {
            printTestHeader("Testing complex values");
            //make jep complex
            double tol = 1e-8;
            // With z = 3+2i: z*z = 5+12i, so z*z-z = 2+10i; z^3 = (5+12i)(3+2i) = -9+46i; and
            // (2+10i)/(3+2i) = (26+26i)/13 = 2+2i.
            complexValueTest("z=complex(3,2)", new Complex(3, 2), tol);
            complexValueTest("z*z-z", new Complex(2, 10), tol);
            complexValueTest("z^3", new Complex(-9, 46), tol);
            complexValueTest("(z*z-z)/z", new Complex(2, 2), tol);
            complexValueTest("w=polar(2,pi/2)", new Complex(0, 2), tol);
            // Negative real arguments to ln, sqrt and pow are expected to give complex results
            // (i*pi, i and i) rather than NaN.
            complexValueTest("ln(-1)", new Complex(0, Math.PI), tol);
            complexValueTest("sqrt(-1)", new Complex(0, 1), tol);
            complexValueTest("pow(-1,0.5)", new Complex(0, 1), tol);
            // arg and cmod return real values that are compared exactly, here pi/2 and 2 for w =
            // 2i; re, im and conj take apart and mirror z = 3+2i.
            valueTest("arg(w)", 1.5707963267948966192313216916398);
            valueTest("cmod(w)", 2.0);
            valueTest("re(z)", 3.0);
            valueTest("im(z)", 2.0);
            complexValueTest("conj(z)", new Complex(3, -2), tol);
            // exp(pi*i/2) = cos(pi/2) + i sin(pi/2), which is i within the tolerance.
            complexValueTest("exp(pi*i/2)", new Complex(0, 1), tol);
        }

        [Test]
        public void testFunction()
        {
            printTestHeader("Testing real functions");
            valueTest("abs(2.5)", 2.5);
            valueTest("abs(-2.5)", 2.5);
            // Results that go through floating-point approximation use the tolerance variant,
            // while integer powers such as 2^4 and 2^10 are compared exactly.
            valueTest("acos(1/sqrt(2))", Math.PI / 4.0, 1E-8);
            valueTest("cos(pi/3)", 0.5, 1E-8);
            valueTest("atan2(3,4)", Math.Atan2(3, 4), 1E-8);
            valueTest("2^4", 16.0);
            valueTest("2^10", 1024.0);
            valueTest("2^0.5", Math.Sqrt(2.0), 1E-8);
            valueTest("2^(-0.5)", 1.0 / Math.Sqrt(2.0), 1E-8);
            valueTest("2^(-4)", 0.0625, 1E-8);
            valueTest("2^(-10)", 1 / 1024.0, 1E-8);
            // rand() is evaluated only to show that it runs; its value is not checked.
            calcValue("rand()");
            // With implicit multiplication this is 4*atan2(1,1) = 4*(pi/4) = pi.
            valueTest("4 atan2(1,1)", Math.PI, 1E-8);
        }

        [Test]
        public void testIf()
        {
            printTestHeader("Testing if statement");
            // With three arguments a positive condition picks the second argument and zero or a
            // negative condition the third, so if(-1,2,3) gives 3.
            valueTest("if(1,2,3)", 2.0);
            valueTest("if(-1,2,3)", 3.0);
            valueTest("if(0,2,3)", 3.0);


            // With four arguments the choice is three-way: positive gives the second, negative the
            // third, zero the fourth; for example if(0,2,3,4) gives 4, while the bool true from
            // 0>=0 gives 2.
            valueTest("if(1,2,3,4)", 2.0);
            valueTest("if(-1,2,3,4)", 3.0);
            valueTest("if(0,2,3,4)", 4.0);
            valueTest("if(0>=0,2,3,4)", 2.0);

            valueTest("x=3", 3.0);
            valueTest("if(x==3,1,-1)", 1.0);
            valueTest("if(x!=3,1,-1)", -1.0);
            valueTest("if(x>=3,1,-1)", 1.0);
            valueTest("if(x>3,1,-1)", -1.0);
            valueTest("if(x<=3,1,-1)", 1.0);
            valueTest("if(x<3,1,-1)", -1.0);
        }

        [Test]
        public void testPlusPlus()
        {
            printTestHeader("++ notation");
            // Chains of signs act as unary operators on the right operand: an even number of minus
            // signs adds, an odd number subtracts; "3-+-2" has two minuses and gives 5, "3---2"
            // has three and gives 1.
            valueTest("3++2", 5.0);
            valueTest("3+-2", 1.0);
            valueTest("3-+2", 1.0);
            valueTest("3--2", 5.0);
            valueTest("3+++2", 5.0);
            valueTest("3++-2", 1.0);
            valueTest("3+-+2", 1.0);
            valueTest("3+--2", 5.0);
            valueTest("3-++2", 1.0);
            valueTest("3-+-2", 5.0);
            valueTest("3--+2", 5.0);
            valueTest("3---2", 1.0);
        }

        [Test]
        public void testImplicitMul()
        {
            printTestHeader("Implicit Multiplication");

            valueTest("x=5", 5.0);
            valueTest("y=7", 7.0);
            // "x2" is read as the name of a variable, not as x times 2, which is why it evaluates
            // to 37 below while "x 2" with a space gives 10.
            valueTest("x2=37", 37.0);

            valueTest("2 x", 10.0);
            valueTest("2x", 10.0);
            valueTest("x 2", 10.0);
            valueTest("x2", 37.0);
            valueTest("-2 x", -10.0);
            // Juxtaposed names multiply: "x y" is 35 and eight x's give 5^8 = 390625.
            valueTest("x y", 35.0);
            valueTest("-x y", -35.0);
            valueTest("x x x x x x x x", Math.Pow(5, 8));
            valueTest("3 (2+4)", 18.0);
            valueTest("3(2+4)", 18.0);
            valueTest("2(x-1)", 8.0);
            valueTest("(x+1)(x-1)", 24.0);
            valueTest("x(x-1)", 20.0);
            valueTest("(x+1)x", 30.0);
            // Implicit multiplication binds tighter than + and -: "1+2 3" is 1+6 = 7 and "1-2 3"
            // is -5.
            valueTest("1+2 3", 7.0);
            valueTest("2 3+4", 10.0);
            valueTest("1-2 3", -5.0);
            valueTest("2 3 4", 24.0);
            valueTest("-(4-2)", -2.0);
        }

        [Test]
        public void testUminusPower()
        {
            printTestHeader("Testing precedence of unitary minus and power...");
            // "-1^2" gives -1, so power binds tighter than unary minus, i.e. -(1^2); "2^-3" shows
            // a minus is accepted at the start of an exponent, giving 0.125.
            valueTest("-1^2", -1.0);
            valueTest("2^-3", 0.125);
        }

        [Test]
        public void testNumParam()
        {
            printTestHeader("Number of parameters");

            // this should be OK
            jep.Parse("if(3,1,2)");

            // this should be OK
            jep.Parse("if(4,1,2,3)");

            // this should not be OK
            try
            {
                // A five-argument if must be rejected at parse time, while the three- and
                // four-argument forms above parse.
                jep.Parse("if(5,1,2,3,4)");
                NUnit.Framework.Assert.Fail("Did not trap illegal number of arguments");
            }
            catch (ParseException)
            {
            }

            // These are only parsed, never evaluated; the checks in this test concern argument
            // counts, not values.
            jep.Parse("a1=1234");
            jep.Parse("a2=5678");
            jep.Parse("ApportionmentAmt=4321");

            // this should be OK
            jep.Parse("a4 = 2000 + (3000 /2000) + (3.45787 * 33544 - (212.223 /2000)) + + 1200");

            // this should be OK
            jep.Parse("a3 = if(a1 > 0 && ApportionmentAmt < 1000, if(a2 < 2000, if(a2 < 1000, 200, 0), if(a1 > 1000, if((2000 + (3000 /2000) + (3.45787 * 33544 - (212.223 /2000)) + 1200 + ApportionmentAmt / 2000 + ApportionmentAmt * ApportionmentAmt + 2000) > 0, 100, 200),200)), if(a1/a2 < 1000, a1/a2, 1, a1 * a2 + a1))");

            // this should not be OK
            try
            {
                // Moving one closing parenthesis leaves the if(a1 > 1000, ...) call with only two
                // arguments, which must be reported as a ParseException.
                jep.Parse("a3 = if(a1 > 0 && ApportionmentAmt < 1000, if(a2 < 2000, if(a2 < 1000, 200, 0), if(a1 > 1000, if((2000 + (3000 /2000) + (3.45787 * 33544 - (212.223 /2000)) + 1200 + ApportionmentAmt / 2000 + ApportionmentAmt * ApportionmentAmt + 2000) > 0, 100, 200)),200), if(a1/a2 < 1000, a1/a2, 1, a1 * a2 + a1))");
                NUnit.Framework.Assert.Fail("Did not trap illegal number of arguments");
            }
            catch (ParseException)
            {
            }
        }

        [Test]
        public void testBinom()
        {
            printTestHeader("Testing binomial coeffs");
            // The expected values are boxed ints following Pascal's triangle; for example
            // binom(10,5) = 10!/(5!*5!) = 3628800/14400 = 252.
            valueTest("binom(0,0)", 1);

            valueTest("binom(1,0)", 1);
            valueTest("binom(1,1)", 1);

            valueTest("binom(2,0)", 1);
            valueTest("binom(2,1)", 2);
            valueTest("binom(2,2)", 1);

            valueTest("binom(3,0)", 1);
            valueTest("binom(3,1)", 3);
            valueTest("binom(3,2)", 3);
            valueTest("binom(3,3)", 1);

            valueTest("binom(4,0)", 1);
            valueTest("binom(4,1)", 4);
            valueTest("binom(4,2)", 6);
            valueTest("binom(4,3)", 4);
            valueTest("binom(4,4)", 1);

            valueTest("binom(5,0)", 1);
            valueTest("binom(5,1)", 5);
            valueTest("binom(5,2)", 10);
            valueTest("binom(5,3)", 10);
            valueTest("binom(5,4)", 5);
            valueTest("binom(5,5)", 1);

            valueTest("binom(6,0)", 1);
            valueTest("binom(6,1)", 6);
            valueTest("binom(6,2)", 15);
            valueTest("binom(6,3)", 20);
            valueTest("binom(6,4)", 15);
            valueTest("binom(6,5)", 6);
            valueTest("binom(6,6)", 1);

            valueTest("binom(10,1)", 10);
            valueTest("binom(10,5)", 252);
        }

        [Test]
        public void testAssign()
        {
            printTestHeader("Assignment of variables");
            valueTest("x=3", 3.0);
            valueTest("y=3+4", 7.0);
            valueTest("z=x+y", 10.0);
            // Chained assignment goes right to left: c, then b, then a all receive z's value 10,
            // and "b" confirms it; "d=f=a-b" stores 0 in both.
            valueTest("a=b=c=z", 10.0);
            valueTest("b", 10.0);
            valueTest("d=f=a-b", 0.0);
            valueTest("x=2", 2.0);
            // With x = 2 this is 2^5 = 32; the same expression is checked twice to show that
            // evaluating it again gives the same result.
            valueTest("(x*x)*x*(x*x)", 32.0);
            valueTest("(x*x)*x*(x*x)", 32.0);
        }

        [Test]
        public void testNoAssign()
        {
            printTestHeader("Assignment of variables");

            // With assignment disabled, "=" must be rejected at parse time; the flag is turned
            // back on afterwards and the same text must then parse.
            jep.AllowAssignment = false;

            // should throw an exception
            try
            {
                jep.Parse("x=3");
                NUnit.Framework.Assert.Fail("Assignment should not have been possible");
            }
            catch (ParseException)
            {
                System.Console.WriteLine("Attept at assignment sucessfully caught");
            }

            jep.AllowAssignment = true;

            // should do the business
            jep.Parse("x=3");
        }

        [Test]
        public void testListAccess()
        {
            printTestHeader("List operations");
            // Lists use one-based indexing: x[2] is the second element, 3.0, and "x[4]=5" replaces
            // the last element.
            valueTestString("x=[4,3,2,1]", "[4.0, 3.0, 2.0, 1.0]");
            valueTest("x[2]", 3.0);
            valueTest("x[4]=5", 5.0);
            valueTestString("x", "[4.0, 3.0, 2.0, 5.0]");
            valueTestString("[]", "[]");
            // Arithmetic applies element by element, and a scalar may stand on either side of *
            // while / divides each element; complex elements print as "(re, im)".
            valueTestString("x+x", "[8.0, 6.0, 4.0, 10.0]");
            valueTestString("x-x", "[0.0, 0.0, 0.0, 0.0]");
            valueTestString("x*2", "[8.0, 6.0, 4.0, 10.0]");
            valueTestString("2*x", "[8.0, 6.0, 4.0, 10.0]");
            valueTestString("x/2", "[2.0, 1.5, 1.0, 2.5]");
            valueTestString("w=[1+i,1-i]", "[(1.0, 1.0), (1.0, -1.0)]");
            valueTestString("2*w", "[(2.0, 2.0), (2.0, -2.0)]");

        }

        [Test]
        public void testMultiDimArray()
        {
            printTestHeader("List operations");
            // A nested list is indexed by row, so x[2] is the second row [3.0, 4.0], and
            // element-wise operations reach through both levels.
            valueTestString("x=[[1,2],[3,4]]", "[[1.0, 2.0], [3.0, 4.0]]");

            valueTestString("x[2]", "[3.0, 4.0]");
            valueTestString("x+x", "[[2.0, 4.0], [6.0, 8.0]]");
            valueTestString("x-x", "[[0.0, 0.0], [0.0, 0.0]]");
            valueTestString("x*2", "[[2.0, 4.0], [6.0, 8.0]]");
            valueTestString("2*x", "[[2.0, 4.0], [6.0, 8.0]]");
            valueTestString("x/2", "[[0.5, 1.0], [1.5, 2.0]]");
        }


        [Test]
        public void testLazyLogical()
        {
            printTestHeader("Lazy Logical");
            // Swaps in LazyLogical for && and || so the right operand is skipped when the left one
            // decides the result. LazyLogical.AND and OR select the behaviour.
            jep.OpTab.GetAnd().SetPFMC(new LazyLogical(LazyLogical.AND));
            jep.OpTab.GetOr().SetPFMC(new LazyLogical(LazyLogical.OR));

            // SideEffect only records in its called field whether it ran, which shows whether an
            // operand was evaluated at all.
            SideEffect se = new SideEffect();
            jep.AddFunction("sideEffect", se);

            // A false left operand does not decide ||, so the right side must run; the result is
            // expected to be false, matching 1==2.
            INode n = jep.Parse("0 || sideEffect(1==2)");
            object o = jep.Evaluate(n);
            Assert.IsTrue(se.called);
            Assert.AreEqual(this.myFalse, o);
            se.called = false;

            // A true left operand decides ||, so the right side is skipped and the result is true.
            INode n2 = jep.Parse("1 || sideEffect(1==2)");
            object o2 = jep.Evaluate(n2);
            Assert.IsFalse(se.called);
            Assert.AreEqual(this.myTrue, o2);
            se.called = false;

            // A false left operand decides &&, so the right side is skipped and the result is
            // false.
            INode n3 = jep.Parse("0 && sideEffect(1==2)");
            object o3 = jep.Evaluate(n3);
            Assert.IsFalse(se.called);
            Assert.AreEqual(myFalse, o3);
            se.called = false;

            // A true left operand does not decide &&, so the right side runs and the result
            // follows 1==2, which is false.
            INode n4 = jep.Parse("1 && sideEffect(1==2)");
            object o4 = jep.Evaluate(n4);
            Assert.IsTrue(se.called);
            Assert.AreEqual(myFalse, o4);
            se.called = false;

            INode n5 = jep.Parse("0 || sideEffect(2==2)");
            object o5 = jep.Evaluate(n5);
            Assert.IsTrue(se.called);
            Assert.AreEqual(myTrue, o5);
            se.called = false;

            INode n6 = jep.Parse("1 || sideEffect(2==2)");
            object o6 = jep.Evaluate(n6);
            Assert.IsFalse(se.called);
            Assert.AreEqual(myTrue, o6);
            se.called = false;

            INode n7 = jep.Parse("0 && sideEffect(2==2)");
            object o7 = jep.Evaluate(n7);
            Assert.IsFalse(se.called);
            Assert.AreEqual(myFalse, o7);
            se.called = false;

            INode n8 = jep.Parse("1 && sideEffect(2==2)");
            object o8 = jep.Evaluate(n8);
            Assert.IsTrue(se.called);
            Assert.AreEqual(myTrue, o8);
            se.called = false;


            // if is expected to evaluate only the branch it selects: the chosen branch runs
            // sideEffect, and the result is expected to equal that call's argument, compared here
            // as a raw 2.0 without JepDouble unwrapping.
            INode n9 = jep.Parse("if(1,sideEffect(2),3)");
            object o9 = jep.Evaluate(n9);
            Assert.IsTrue(se.called);
            Assert.AreEqual(2.0, o9);
            se.called = false;

            // The unselected third branch must not run.
            INode n10 = jep.Parse("if(1,2,sideEffect(3))");
            object o10 = jep.Evaluate(n10);
            Assert.IsFalse(se.called);
            Assert.AreEqual(2.0, o10);
            se.called = false;

            INode n11 = jep.Parse("if(0,sideEffect(2),3)");
            object o11 = jep.Evaluate(n11);
            Assert.IsFalse(se.called);
            Assert.AreEqual(3.0, o11);
            se.called = false;

            INode n12 = jep.Parse("if(0,2,sideEffect(3))");
            object o12 = jep.Evaluate(n12);
            Assert.IsTrue(se.called);
            Assert.AreEqual(3.0, o12);
            se.called = false;
        }
        /// <summary>
        /// Checks that parser can be built without Operators, functions and constants, and
        /// added afterwards
        /// </summary>
        [Test]
        public void testBlankParser()
        {
            printTestHeader("Testing blank parser");
            // This local instance hides the jep field, so the Init settings do not apply;
            // replacing both tables leaves them empty, yet "1+1" must still parse and evaluate to
            // 2.0.
            JepInstance jep = new JepInstance();
            
            jep.VarTab = new VariableTable();//empties var table
            jep.FunTab = new FunctionTable();//empties fun table

            Assert.IsTrue(jep.FunTab.IsEmpty(), "Function table not empty");
            Assert.IsTrue(jep.VarTab.IsEmpty(), "Variable table not empty");

            jep.Parse("1+1");
            object o = jep.Evaluate();
            Assert.IsInstanceOf(typeof(JepDouble), o);
            Assert.AreEqual(2.0, ((JepDouble)o).DoubleValue);
        }

        [Test]
        public void testParseException()
        {
            printTestHeader("Testing ParseException...");

            // Each string is either incomplete or calls avg, min or max with no arguments; each
            // must throw a ParseException, and any other exception type fails the test with its
            // message.
            string[] pes = { "1+", "(", ")", "sin(", "(1+)", "*1", "1*", "-", "avg()", "min()", "max()" };

            for (int i = 0; i < pes.Length; ++i)
            {
                try
                {
                    System.Console.WriteLine("Attempting parse of \"" + pes[i] + "\"");
                    jep.Parse(pes[i]);
                    Assert.Fail("Attempting parse of \"" + pes[i] + "\"");
                }
                catch (ParseException ex)
                {
                    System.Console.WriteLine("Caught expected exception \"" + ex.Message + "\"");
                    // this is OK
                }
                catch (System.Exception ex)
                {
                    Assert.Fail("Attempting parse of \"" + pes[i] + "\"" + ex.Message);
                }
            }
        }

        [Test]
        public void testEvalExceptions()
        {
            printTestHeader("Ensuring evaluation exception are thrown when they should be...");
            // Collects expressions that parse but must fail when evaluated: avg, min and max of an
            // empty list, and each of the 15 named functions applied to an empty list and to a
            // two-element list, 33 expressions in all.
            ArrayList evalErrorExprs = new ArrayList();
            evalErrorExprs.Add("avg([])");
            evalErrorExprs.Add("min([])");
            evalErrorExprs.Add("max([])");
            string[] eeeArray = { "sin", "cos", "tan", "asin", "acos", "atan",
							  "sinh", "cosh", "tanh", "asinh", "acosh", "atanh",
							  "log", "ln", "exp" };

            foreach (string name in eeeArray)
            {
                evalErrorExprs.Add(name + "([])");
                evalErrorExprs.Add(name + "([1,1])");
            }

            
            // The foreach casts each ArrayList element to string, which holds because only strings
            // are added above.
            foreach (string expr in evalErrorExprs)
            {

                try
                {
                    jep.Parse(expr);
                }
                catch (ParseException e)
                {
                    Assert.Fail("Could not parse expression: \"" + expr + "\", " + e.Message);
                }

                try
                {
                    jep.Evaluate();
                    // Assert.Fail throws NUnit's assertion exception, which is not an
                    // EvaluationException, so it is not caught by the empty catch below and fails
                    // the test.
                    Assert.Fail("No evaluation exception was thrown as expected.");
                }
                 catch (EvaluationException) 
                {
                }
            }
        }

        [Test]
        public void testSemiColon()
        {
            string s = "x=5; y=6; x+y";
            printTestHeader("Testing reading multiple equations: " + s);

            // InitMultiParse sets up the input; each ContinueParsing call then returns the tree
            // for the next statement separated by ';'.
            jep.InitMultiParse(s);

            // All three statements are parsed before any is evaluated, so parsing "x+y" does not
            // depend on x and y already having values; evaluation in order then assigns them
            // before the sum is computed.
            INode n = jep.ContinueParsing();
            INode n2 = jep.ContinueParsing();
            INode n3 = jep.ContinueParsing();

            object o = jep.Evaluate(n);
            myAssertEquals("x=5", 5.0, o);

            object o2 = jep.Evaluate(n2);
            myAssertEquals("y=6", 6.0, o2);

            object o3 = jep.Evaluate(n3);
            myAssertEquals("x+y", 11.0, o3);

            // After the last statement, ContinueParsing returns null instead of throwing.
            n = jep.ContinueParsing();

            Assert.IsNull(n, "Next parse should give a null result");
        }

        [Test]
        public void testMultiLine()
        {
            // Newlines act as whitespace inside a statement, so "x=\n5" parses as x=5.
            string s = "\nx=\n5;y=6;\nx+y";
            printTestHeader("Testing reading multiple equations: " + s);

            jep.InitMultiParse(s);

            INode n = jep.ContinueParsing();
            object o = jep.Evaluate(n);
            myAssertEquals("x=5", 5.0, o);
            INode n2 = jep.ContinueParsing();
            object o2 = jep.Evaluate(n2);
            myAssertEquals("y=6", 6.0, o2);

            INode n3 = jep.ContinueParsing();
            object o3 = jep.Evaluate(n3);
            myAssertEquals("x+y", 11.0, o3);

            n = jep.ContinueParsing();

            Assert.IsNull(n, "Next parse should give a null result");

            s = "x*y";
            // A new InitMultiParse replaces the input; x and y keep the values 5 and 6 from
            // before, so "x*y" gives 30.
            jep.InitMultiParse(s);
            n = jep.ContinueParsing();
            o = jep.Evaluate(n);
            myAssertEquals("x*y", 30.0, o);
            n = jep.ContinueParsing();

            Assert.IsNull(n, "Next parse should give a null result");

            // Input made only of newlines, or empty input, yields null on the first call, while
            // newlines around a single statement are skipped and that statement is returned once.
            s = "\n";
            jep.InitMultiParse(s);
            n = jep.ContinueParsing();

            Assert.IsNull(n, "Next parse should give a null result");

            s = "";
            jep.InitMultiParse(s);
            n = jep.ContinueParsing();

            Assert.IsNull(n, "Next parse should give a null result");

            s = "\n\n\n";
            jep.InitMultiParse(s);
            n = jep.ContinueParsing();

            Assert.IsNull(n, "Next parse should give a null result");

            s = "\n\n\n1\n\n\n";
            jep.InitMultiParse(s);
            n = jep.ContinueParsing();
            o = jep.Evaluate(n);
            myAssertEquals("1", 1.0, o);
            n = jep.ContinueParsing();

            Assert.IsNull(n, "Next parse should give a null result");
        }

        [Test]
        public void testEmptyEqn()
        {
            // The empty statement between the two semicolons produces no tree, so the second call
            // already returns "y=6".
            string s = "x=5;;y=6;x+y";
            printTestHeader("Testing reading multiple equations: " + s);

            jep.InitMultiParse(s);

            INode n = jep.ContinueParsing();
            object o = jep.Evaluate(n);
            myAssertEquals("x=5", 5.0, o);

            INode n2 = jep.ContinueParsing();
            object o2 = jep.Evaluate(n2);
            myAssertEquals("y=6", 6.0, o2);

            INode n3 = jep.ContinueParsing();
            object o3 = jep.Evaluate(n3);
            myAssertEquals("x+y", 11.0, o3);

            n = jep.ContinueParsing();

            Assert.IsNull(n, "Next parse should give a null result");
        }

        [Test]
        public void testComments()
        {
            printTestHeader("Testing comments: ");
            NodeFactory nf = jep.NodeFac;
            OperatorTable ot = jep.OpTab;

            // The reference tree is (x*y)/z, showing that * and / group from the left; every
            // variant below must parse to the same tree by compareRecursive, which compares
            // variables by name only.
            INode n1 = nf.BuildOperatorNode(ot.GetDivide(),
                    nf.BuildOperatorNode(ot.GetMultiply(),
                         nf.BuildVariableNode("x"),
                         nf.BuildVariableNode("y")),
                     nf.BuildVariableNode("z"));

            string s;
            INode n;

            s = "x*y/z //foo\n";
            n = jep.Parse(s);
            System.Console.WriteLine(n.ToString());
            jep.PrintLine();
            assertEqNodes(s, n1, n);

            s = "//foo\nx*y/z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            // A // comment ends at the newline, so the expression continues with "*y/z" on the
            // next line.
            s = "x//foo\n*y/z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z /* foo */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z /* foo */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/ /* foo */z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/* foo *//z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*/* foo */y/z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x/* foo */*y/z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "/* foo */x*y/z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z /* foo/bar */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z/* foo*bar */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            // Block comments may span lines, and a "/" or "*" inside them, as in "foo/bar" or
            // "foo*bar", does not end them early.
            s = "x*y/z/* foo\n */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/ /* foo\n */z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/* foo\n *//z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*/* foo\n */y/z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x/* foo\n */*y/z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "/* foo\n */x*y/z";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z /* foo/bar\n */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z /* foo*bar\n */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z /* \nfoo/bar */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z /* \nfoo*bar */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z /* \nfoo/bar\n */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);

            s = "x*y/z /* \nfoo*bar\n */";
            n = jep.Parse(s);
            assertEqNodes(s, n1, n);
        }

        [Test]
        public void testEmptyEqn2()
        {
            // A semicolon followed only by a block comment counts as an empty statement and is
            // skipped, just like ";;".
            string s = "x=5;/*foo*/;y=6;x+y";
            printTestHeader("Testing reading multiple equations: " + s);

            jep.InitMultiParse(s);

            INode n = jep.ContinueParsing();
            object o = jep.Evaluate(n);
            myAssertEquals("x=5", 5.0, o);
            INode n2 = jep.ContinueParsing();
            object o2 = jep.Evaluate(n2);
            myAssertEquals("y=6", 6.0, o2);

            INode n3 = jep.ContinueParsing();
            object o3 = jep.Evaluate(n3);
            myAssertEquals("x+y", 11.0, o3);

            n = jep.ContinueParsing();

            Assert.IsNull(n, "Next parse should give a null result");
        }

        [Test]
        public void testX2Y()
        {
            string s = "x^2y";
            INode n = jep.Parse(s);
            NodeFactory nf = jep.NodeFac;
            OperatorTable ot = jep.OpTab;

            // Implicit multiplication binds looser than ^, so "x^2y" is (x^2)*y.
            INode n1 = nf.BuildOperatorNode(ot.GetMultiply(),
                                            nf.BuildOperatorNode(ot.GetPower(),
                                                                 nf.BuildVariableNode("x"),
                                                                 nf.BuildConstantNode(2.0)),
                                            nf.BuildVariableNode("y"));

            assertEqNodes(s, n1, n);

            s = "!x y";
            n = jep.Parse(s);

            // Unary ! binds tighter than implicit multiplication: "!x y" is (!x)*y.
            n1 = nf.BuildOperatorNode(ot.GetMultiply(),
                                      nf.BuildOperatorNode(ot.GetNot(),
                                                           nf.BuildVariableNode("x")),
                                      nf.BuildVariableNode("y"));

            assertEqNodes(s, n1, n);

            s = "x*2y";
            n = jep.Parse(s);

            // Implicit multiplication after * or / groups from the left with them: "x*2y" is
            // (x*2)*y and "x/2y" is (x/2)*y, not x/(2*y).
            n1 = nf.BuildOperatorNode(ot.GetMultiply(),
                                      nf.BuildOperatorNode(ot.GetMultiply(),
                                                           nf.BuildVariableNode("x"),
                                                           nf.BuildConstantNode(2.0)),
                                      nf.BuildVariableNode("y"));

            assertEqNodes(s, n1, n);

            s = "x/2y";
            n = jep.Parse(s);

            n1 = nf.BuildOperatorNode(ot.GetMultiply(),
                                      nf.BuildOperatorNode(ot.GetDivide(),
                                                           nf.BuildVariableNode("x"),
                                                           nf.BuildConstantNode(2.0)),
                                      nf.BuildVariableNode("y"));

            assertEqNodes(s, n1, n);

            s = "x+2y";
            n = jep.Parse(s);

            // Implicit multiplication binds tighter than +, so "x+2y" is x+(2*y).
            n1 = nf.BuildOperatorNode(ot.GetAdd(),
                                      nf.BuildVariableNode("x"),
                                      nf.BuildOperatorNode(ot.GetMultiply(),
                                                           nf.BuildConstantNode(2.0),
                                                           nf.BuildVariableNode("y")));

            assertEqNodes(s, n1, n);
        }

        [Test]
        public void testExpectedTokenSequence()
        {
            printTestHeader("Checking whether expected token sequence is set");
            // A fresh local instance without the Init settings; "1+" is incomplete input, so Parse
            // is expected to throw.
            JepInstance jep = new JepInstance();
            try
            {
                jep.Parse("1+");
            }
            catch (ParseException e)
            {
                //try to find the real wrapped parser.ParseException
                Exception pe = e.GetBaseException();
                Assert.IsNotNull(pe);
                if (pe is ParseException)
                {
                    TelsaTo.Jep.Parser.ParseException pep = (TelsaTo.Jep.Parser.ParseException)pe;
                    System.Console.WriteLine("Contains parser.ParseException :)");
                    int[][] ets = pep.expectedTokenSequences;
                    Assert.IsTrue(ets.Length > 0);
                }
                else
                {
                    Assert.Fail();
                }
            }
        }

        /// <summary>
        /// A command with one declared parameter whose Run only sets called, so the lazy-evaluation
        /// tests can see whether the argument expression containing it was evaluated.
        /// </summary>
        private class SideEffect:PostfixMathCommand
        {
            public bool called = false;

            public SideEffect()
            {
                base.SetCurNumberOfParameters(1);
            }

            public override void Run(Stack<object> aStack)
            {
                
                called = true;
            }


            private static readonly long serialVersionUID = 1L;
        }

        [Test]
        public void testLazyLogicalBug()
        {
            // Uses the default && operator, since the lazy version is installed only within
            // testLazyLogical; the bool constant true combined with the number 1 must give the
            // bool true.
            valueTest("true&&1", myTrue);
        }
    }
}
