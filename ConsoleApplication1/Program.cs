/*
 * Main registers Add under the name add, parses and evaluates a six-argument sum and prints it.
 * The rest are test helpers that share the jep field, which Init rebuilds through NUnit's SetUp.
 * Each helper parses an expression with that instance and evaluates the tree. It then compares the
 * result by Equals, by tolerance, by its printed form or as NaN, and prints a success or error
 * line before any NUnit assertion. Main uses a local instance of its own, so it needs no Init
 * call; testNaN runs a NaN variable through functions and comparisons, then sets it to 5.
 */
using System;
using System.Text.RegularExpressions;
using TelsaTo.Jep;
using TelsaTo.Jep.Types;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Parser;

namespace ConsoleApplication1
{
    partial class Program
    {
        public const bool PRINT_RESULTS = true;
        /// <summary>
        /// Shared by every helper below; Init replaces it with a new instance, so variables and
        /// settings one test adds are not seen by the next.
        /// </summary>
        protected JepInstance jep;

        private static void Main(string[] args)
        {
            string expr = "add(1,2,3,4,5,6)";

            JepInstance jep = new JepInstance();
            // JepInstance's standard functions include no add, and the parser looks function names
            // up in FunTab, so this must come before Parse.
            jep.FunTab.AddFunction("add", new Add());
            jep.Parse(expr);
            // With no argument Evaluate uses the tree the last Parse kept; here 1+2+3+4+5+6 gives
            // 21, which JepInstanceTest checks prints as 21.0.
            object value = jep.Evaluate();
            Console.WriteLine("{0} evaluates as {1}", expr, value);
            System.Console.WriteLine("Press any key to continue...");
            // Passing true keeps the pressed key from being echoed to the console.
            Console.ReadKey(true);
        }


        #region test methods

        /// <summary>
        /// NUnit calls this before each test, giving every test a new instance with the same
        /// settings as JepInstanceTest.Init.
        /// </summary>
        [NUnit.Framework.SetUpAttribute()]
        public void Init()
        {
            jep = new JepInstance();
            jep.ImplicitMul = true;
            // Adds pi, e and i (the Complex 0+1i) next to true and false, which the constructor
            // already added.
            jep.AddStandardConstants();
        }

        protected void printTestHeader(string str)
        {
            Console.WriteLine("\n\n------------------------------------------------------------------------");
            Console.WriteLine("Running \"" + str + "\"\n");
        }

        /**
         * calculates an expression and compares the answer to an expected answer
         */
        protected void valueTest(string expr, object expected)
        {
            object value;
            INode n = jep.Parse(expr);
            // Evaluates the node Parse returned, which is the tree of the first statement of expr.
            value = jep.Evaluate(n);
            myAssertEquals(expr, expected, value);
        }
        /** Calculates an expression return Object. */
        protected object calcValue(INode node)
        {
            return jep.Evaluate(node);
        }
        /** Calculates an expression return Object. */
        protected object calcValue(string expr)
        {
            INode n = jep.Parse(expr);
            return calcValue(n);
        }

        // asserts that two objects are equal
        protected void myAssertEquals(string msg, object expected, object actual)
        {
            // Equals on the boxed result means the types must match too: a double 1.0 does not
            // equal an int 1, and a bool result passes only against a bool.
            bool success = actual.Equals(expected);
            if (!success)
                Console.WriteLine("Error: '" + msg + "' is '" + actual + "' should be '" + expected + "'");
            // The console line comes first; this assertion then stops the test on a mismatch, with
            // the expression in angle brackets as its message.
            NUnit.Framework.Assert.AreEqual(expected, actual, "<" + msg + ">");
            success = false;
            Console.WriteLine("Success: Value of \"" + msg + "\" is " + actual);
        }

        // asserts that a double is NaN
        public void myAssertNaN(string msg, object actual)
        {
            // Only a boxed double can pass; any other result type, a JepDouble among them, goes to
            // the outer else and fails.
            if (actual is Double)
                if (Double.IsNaN((double)actual))
                    System.Console.WriteLine("Success: Value of \"" + msg + "\" is " + actual);
                else
                {
                    System.Console.WriteLine("Error: \"" + msg + "\" is '" + actual + "' should be NaN");
                    NUnit.Framework.Assert.Fail("<" + msg + "> is " + actual + " should be NaN");
                }
            else
            {
                Console.WriteLine("Error: '" + msg + "' is '" + actual + "' should be 'NaN'");
                NUnit.Framework.Assert.Fail("<" + msg + ">");
            }
        }

        public void valueTestNaN(string expr)
        {
            object value = calcValue(expr);
            myAssertNaN(expr, value);
        }

        public void valueTestString(string expr, string expected)
        {
            object value = calcValue(expr);
            // Compares the printed form, so the result's type does not matter: a sum of 21 is
            // matched against "21.0".
            myAssertEquals(expr, expected, value.ToString());
        }

        /**
         * calculates an expression and compares the answer to an expected answer
         */
        public void complexValueTest(string expr, Complex expected, double tol)
        {
            object value;
            value = calcValue(expr);
            // The cast means a result that is not a Complex throws InvalidCastException before any
            // assertion; otherwise IsEqual decides within tol.
            if (expected.IsEqual((Complex)value, tol))
                Console.WriteLine("Success value of \"" + expr + "\" is " + value);
            else
            {
                Console.WriteLine("Error value of \"" + expr + "\" is " + value + " should be " + expected);
                NUnit.Framework.Assert.Fail("<" + expr + "> expected: <" + expected + "> but was <" + value + ">");
            }
        }
        /// <summary>
        /// Passed to valueTest(string, object), these box to bool, so a comparison only passes when
        /// the evaluator returns a bool rather than a number.
        /// </summary>
        private bool myTrue = true, myFalse = false;
        /**
         * calculates an expression and compares the answer to an expected answer
         */
        public void valueTest(string expr, double expected, double tol)
        {
            object value;
            value = calcValue(expr);
            // Only a boxed double is accepted; a JepDouble result, which literal arithmetic such
            // as -(2*3-1)/4 yields, goes to the else branch and fails.
            if (value is double)
            {
                double dbl = (double)value;
                // The difference must be strictly below tol: expected 3.14 with tol 0.01 passes
                // for 3.14159, whose difference is 0.00159.
                if (Math.Abs(dbl - expected) < tol)
                    Console.WriteLine("Success value of \"" + expr + "\" is " + value);
                else
                {
                    Console.WriteLine("Error value of \"" + expr + "\" is " + value +
                    " should be " + expected);
                    // Reports the mismatch through NUnit's tolerance assert, with expr as its
                    // message.
                    NUnit.Framework.Assert.AreEqual(expected, dbl, tol, expr);
                }
            }
            else
            {
                Console.WriteLine("Error value of \"" + expr + "\" is " + value +
                    " should be " + expected);
                NUnit.Framework.Assert.Fail("<" + expr + "> expected: <" + expected + "> but was <" + value + ">");
            }
        }

        /** compares a node to a wariable */
        public static void nodeTest(INode n, Variable v)
        {
            // The type check comes first, so when it fails the cast on the next line is never
            // reached.
            NUnit.Framework.Assert.IsTrue(n is ASTVarNode, "Node " + n.ToString() + "should have been an ASTVarNode");
            NUnit.Framework.Assert.AreEqual(v, ((ASTVarNode)n).Var);
        }
        /** compares a node to a value*/
        public static void nodeTest(INode n, Object v)
        {
            // The Variable overload is chosen only when the argument's static type is Variable;
            // any other value lands here and is compared with the constant's Value.
            NUnit.Framework.Assert.IsTrue(n is ASTConstant, "Node " + n.ToString() + "should have been an ASTConstant node");
            NUnit.Framework.Assert.AreEqual(v, ((ASTConstant)n).Value);
        }

        public void assertEqNodes(string s, INode expected, INode actual)
        {
            // The comparison is done once up front, and its result drives both the printing and
            // the final assertion.
            bool matched = compareRecursive(expected, actual);
            // The FULL_BRACKET print mode is saved, turned on while the trees are printed, and then
            // restored, so the shared instance's output settings are the same for later tests.
            bool oldMode = jep.PrintVisitor.GetMode(PrintVisitor.FULL_BRACKET);
            jep.PrintVisitor.SetMode(PrintVisitor.FULL_BRACKET, true);
            if (!matched)
            {
                Console.Write("Parse: ");
                // Drops white space after '>' and before '<', so "<a>  <b>" prints as "<a><b>".
                Console.WriteLine(Regex.Replace(Regex.Replace(s, @">\s+", ">"), @"\s+<", "<"));
                Console.WriteLine("actual:\t\t" + jep.ToString(actual));
                if (!matched) Console.WriteLine("expected:\t" + jep.ToString(expected));
            }

            jep.PrintVisitor.SetMode(PrintVisitor.FULL_BRACKET, oldMode);
            // Runs after the mode is restored, so the failure message prints both trees in the
            // mode that was set before.
            NUnit.Framework.Assert.IsTrue(matched, "expected: " + jep.ToString(expected) + " actual: " + jep.ToString(actual));
        }
        #endregion test methods



        /** This method tests the test code rather than testing JEP.
         * As JEP uses Doubles to represent the value Double.NaN rather
         * than java.lang.Double.NaN
         * so when we are checking the test code so we need to use the 
         * standard of checking with NaN
         */
        public void testNaN()
        {
            printTestHeader("Testing for NaN");

            double numerator = 1;
            double denominator = 1;
            // With both values 1, quotient is 1 and the first message prints.
            double quotient = numerator / denominator;
            if (quotient < 2)
                System.Console.WriteLine("1/0<2 is true");
            else System.Console.WriteLine("1/0<2 is false");
            // AddVariable creates x here, and at the 5.0 step further down only replaces its
            // value.
            jep.AddVariable("x", Double.NaN);
            System.Console.WriteLine("x=NaN");
            valueTestNaN("ln(x)");
            valueTestNaN("log(x)");
            valueTestNaN("sin(x)");
            valueTestNaN("x+x");
            // A NaN compares unequal to everything, itself included, so != gives true and == gives
            // false.
            valueTest("x!=x", myTrue);
            valueTest("x==x", myFalse);

            jep.AddVariable("y", Double.NaN);
            INode n = jep.Parse("x+5");
            // Printed only, not asserted: x+5 with x NaN, and then the NaN variable y itself.
            System.Console.WriteLine(calcValue(n));

            INode n2 = jep.Parse("y");
            System.Console.WriteLine(calcValue(n2));

            // Each == below involves a NaN, even y == y, so each must give false.
            valueTest("x == x+5", myFalse);
            valueTest("x == 0/0", myFalse);
            valueTest("x == x", myFalse);
            valueTest("x == 0 * x", myFalse);
            valueTest("x == 5", myFalse);
            valueTest("x == y", myFalse);
            valueTest("y == y", myFalse);
            System.Console.WriteLine("Set x to Double(5)");
            // With x at 5, x == x+5 compares 5 with 10 and is false, while x == x is now true.
            jep.AddVariable("x", 5.0);
            valueTest("x == x+5", myFalse);
            valueTest("x == x", myTrue);
        }
    }
}
