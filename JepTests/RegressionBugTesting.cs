using System;
using TelsaTo.Jep.Parser;
using TelsaTo.Jep;

namespace JepTests
{
    [NUnit.Framework.TestFixture]
    public class RegressionBugTesting
    {
        /** print test results*/
        public const bool PRINT_RESULTS = true;

        /** instance of Jep use for all tests */
        protected JepInstance jep;

        /** set up instance of Jep with implicit multiplication and standard constants. */
        [NUnit.Framework.SetUpAttribute()]
        public void Init()
        {
            jep = new JepInstance();
            jep.ImplicitMul = true;
            jep.AddStandardConstants();
        }

        /** Regression test for a pattern matching bug
         * originally not picked up by the JEPTestExpressions.txt 
         * see OperatorTokenMatcher.CheckCompleteWord for explanation of and fix for the bug
         */
        [NUnit.Framework.Test()]
        public void PatternMatcherAlphabeticTest()
        {
            // The string operand starts with letters right after an operator, so this parse checks
            // that an operator matched by its text does not wrongly claim letters that begin a
            // following word.
            string expr = "4==\"anything\"";

            try
            {
                INode n = jep.Parse(expr);
            }
            catch (Exception)
            {
                // Any exception from Parse counts as a failure. The test checks only that parsing
                // succeeds; nothing is evaluated.
                NUnit.Framework.Assert.Fail("FAIL for bug PatternMatcherAlphabeticTest - se note in OperatorTokenMatcher.CheckCompleteWord");
            }
        }
    }

}
