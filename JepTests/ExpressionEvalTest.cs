/*
 * Runs a test file of paired expressions through a configured JepInstance and checks that the two
 * expressions of each pair evaluate to equal values. Each test method sets up an instance, binds
 * true and false as boolean variables, resets the shared lineCount and hands an embedded resource
 * string to testJepInstance. testJepInstance reads lines in twos through getNextLine, evaluates
 * each with parseNextLine and compares the results with equal. Any failed pair marks the run as
 * failed, and one NUnit assertion at the end reports the outcome.
 */
using System;
using System.Collections;
using System.IO;
using TelsaTo.Jep;
using TelsaTo.Jep.Types;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Operators;
using TelsaTo.Jep.ConfigurableParser;
using JepTests.Properties;

namespace JepTests
{
    /// <summary>
    /// Tests JEP by loading a text file of expressions and comparing their values.
    /// </summary>
    [NUnit.Framework.TestFixture]
    public class ExpressionEvalTest
    {

        public ExpressionEvalTest() { }

        /// <summary>
        /// Runs testStandard outside NUnit and prints any exception, including a failed assertion,
        /// instead of letting it propagate.
        /// </summary>
        public static void main(String[] args)
        {
            string file;
            if (args != null && args.Length > 0)
                file = args[0];
            else
                file = @"JEPTestExpressions.txt";
            ExpressionEvalTest test = new ExpressionEvalTest();
            try
            {
                test.testStandard();
            }
            catch (Exception e)
            {
                Console.Out.WriteLine(e.ToString());
            }
        }

        [NUnit.Framework.Test()]
        public void testStandard()
        {// run the expression test file
            println("--------------------------------------------------------------");
            var jep = new JepInstance();
            jep.ImplicitMul = true;
            // The old entries are removed first so that the added variables give true and false
            // boolean values in the expressions.
            jep.VarTab.Remove("true");
            jep.VarTab.Remove("false");
            jep.AddVariable("true", true);
            jep.AddVariable("false", false);
            lineCount = 0;
            testJepInstance(jep, JepTests.Properties.Resources.JEPTestExpressions);
        }

        [NUnit.Framework.Test()]
        public void testConfParser()
        {// run the expression test file with the configurable parser
            println("--------------------------------------------------------------");
            var jep = new JepInstance();
            jep.Parser = new StandardConfigurableParser();
            jep.ImplicitMul = true;
            jep.VarTab.Remove("true");
            jep.VarTab.Remove("false");
            jep.AddVariable("true", true);
            jep.AddVariable("false", false);
            lineCount = 0;
            testJepInstance(jep, Resources.JEPTestExpressions);
        }

        [NUnit.Framework.Test()]
        public void testPostfixEvaluator()
        {// run the expression test file with standard AST nodes
            println("--------------------------------------------------------------");
            var jep = new JepInstance();
            jep.ImplicitMul = true;
            jep.VarTab.Remove("true");
            jep.VarTab.Remove("false");
            jep.AddVariable("true", true);
            jep.AddVariable("false", false);
            lineCount = 0;
            testJepInstance(jep, Resources.JEPTestExpressions);
        }

        [NUnit.Framework.Test()]
        public void testReals()
        {// run the expression test file
            println("--------------------------------------------------------------");
            var jep = new JepInstance();
            // The evaluator is swapped for the reals evaluator, and the reals resource is used
            // because its expected values suit that evaluator.
            jep.Evaluator = new TelsaTo.Jep.Reals.RealEvaluator();
            jep.ImplicitMul = true;
            jep.VarTab.Remove("true");
            jep.VarTab.Remove("false");
            jep.AddVariable("true", true);
            jep.AddVariable("false", false);
            lineCount = 0;
            testJepInstance(jep, Resources.JEPTestExpressionsReals);
        }

        // the main loop - loads each pair of expressions and then comparaes them
        public void testJepInstance(JepInstance jep, string testString)
        {

            StringReader reader;
            try
            {
                reader = new StringReader(testString);
            }
            catch (Exception e)
            {
                println("Error loading testString: " + e.Message);
                NUnit.Framework.Assert.Fail("Error loading testString: " + e.Message);
                return;
            }

            // lineCount counts every physical line read, including blank and comment lines, so
            // reported positions match the resource text.
            lineCount = 0;
            println("Evaluating and comparing expressions...");
            bool errors = false;
            while (true)
            {
                object ans1 = null, ans2 = null;
                String expr1 = null, expr2 = null;
                try
                {
                    // Lines are taken two at a time; a failure in either line of a pair costs only
                    // that pair, and the loop goes on with the next two lines.
                    expr1 = getNextLine(reader);
                    expr2 = getNextLine(reader);
                    if (expr1 != null && expr2 != null)
                    {
                        if (printExpressions) Console.Out.WriteLine("Checking \"" + expr1 + "\" == \"" + expr2 + "\"?");
                        ans1 = parseNextLine(jep, expr1);
                        ans2 = parseNextLine(jep, expr2);
                    }
                }
                catch (Exception e1)
                {
                    println("Exception occured: " + e1.Message);
                    Console.Out.WriteLine(e1.ToString());
                    errors = true;
                    // Both lines of the failed pair are already consumed, so continuing keeps the
                    // pairing aligned for the rest of the file.
                    continue;
                }
                // The loop ends when either line is missing, so an unpaired last line is read but
                // never evaluated.
                if (expr1 == null || expr2 == null)
                {
                    println("Reached end of file.");
                    break;
                }
                if (!equal(ans1, ans2))
                {
                    errors = true;
                    println("Line: " + lineCount + ": ");
                    println("\"" + expr1 + "\" (" + ans1 + ") != \"" + expr2 + "\" (" + ans2 + ")");
                }
            }
            print("\n" + lineCount + " lines processed. ");
            if (errors)
                print("Errors were found.\n\n");
            else
                print("No errors were found.\n\n");
            NUnit.Framework.Assert.IsTrue(!errors, "Errors were found.");
        }

        private string getNextLine(StringReader reader)
        {
            string line;
            while (true)
            {
                line = reader.ReadLine();
                if (line == null) return null;
                // Counting before the skip check keeps the number in step with the text even when
                // lines are skipped.
                lineCount++;
                // Blank lines, lines made only of spaces and lines whose first non-space
                // character is '#' are skipped.
                if (line.Trim().Length == 0 || line.Trim()[0] == '#')
                    continue;
                return line;
            }
        }

        private object parseNextLine(JepInstance jep, string line)
        {
            try
            {
                jep.Parse(line);
            }
            catch (ParseException pe)
            {
                // Parse and evaluation errors are rethrown as plain exceptions carrying the line
                // number, and testJepInstance catches them and marks the run as failed.
                throw new Exception("Error while parsing line " + lineCount + ": " + pe.Message);
            }
            object ans;
            try
            {
                ans = jep.Evaluate();
                // A null result is treated as an evaluation failure, so equal never receives a
                // null top-level value.
                if (ans == null) throw new EvaluationException("Evaluated as null");
            }
            catch (EvaluationException e)
            {
                throw new Exception(">>>Error while evaluating line " + lineCount + ": " + e.Message + e.StackTrace);
            }
            return ans;
        }

        private bool equal(object param1, object param2)
        {
            // The tolerance is absolute, not relative: 0.1+0.2 against 0.3 differs by about
            // 5.6e-17 and passes, but for values near 1e6 one rounding step is about 1.2e-10, so
            // such values must match exactly.
            double tol = 1E-15;
            // The Complex checks come before the JepDouble check, so a real value compared with a
            // complex one is promoted to Complex and compared within the same tolerance.
            if ((param1 is Complex) && (param2 is Complex))
                return ((Complex)param1).IsEqual((Complex)param2, tol);
            if ((param1 is Complex) && (param2 is JepDouble))
                return ((Complex)param1).IsEqual(new Complex((JepDouble)param2), tol);
            if ((param2 is Complex) && (param1 is JepDouble))
                return ((Complex)param2).IsEqual(new Complex((JepDouble)param1), tol);
            if ((param1 is JepDouble) && (param2 is JepDouble))
                return Math.Abs(((JepDouble)param1).DoubleValue -
                    ((JepDouble)param2).DoubleValue) < tol;
            if ((param1 is double) && (param2 is double))
                return Math.Abs((double)param1 - (double)param2) < tol;
            // Lists match only when their lengths agree and each pair of elements matches under
            // these same rules, recursively, so nested lists and mixed numeric elements are
            // handled too.
            if ((param1 is ArrayList) && (param2 is ArrayList))
            {
                if (((ArrayList)param1).Count != ((ArrayList)param2).Count) return false;
                for (int i = 0; i < ((ArrayList)param1).Count; i++)
                    if (!equal(((ArrayList)param1)[i], ((ArrayList)param2)[i]))
                        return false;
                return true;
            }
            // Any other combination, including a double against a JepDouble, falls back to the
            // first value's Equals.
            return (param1.Equals(param2));
        }


        /// <summary>
        /// When true, each pair is echoed before it is checked, so the console shows which pair was
        /// being evaluated when an exception was printed.
        /// </summary>
        protected static bool printExpressions = true;
        private static void print(string str)
        {
            Console.Out.Write(str);
        }
        private static void println(string str)
        {
            Console.Out.WriteLine(str);
        }

        /// <summary>
        /// This count is shared by getNextLine, parseNextLine's error messages and the final
        /// summary, and each test resets it before a run.
        /// </summary>
        private int lineCount;
    }
}
