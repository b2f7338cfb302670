/*
 * Builds an expression tree by hand, with no parser involved: a function node gets two constant
 * children and the Add function, then StandardEvaluator evaluates it. The node is opened with
 * JjtOpen before children are attached at indexes 0 and 1, and only then is the function set on
 * it. The number test expects the two constants to sum, and the string test expects them to join
 * in child order. Each constant is evaluated alone first, so a failure in reading a constant shows
 * up before the function call is tried.
 */
using System;
using TelsaTo.Jep;
using TelsaTo.Jep.Parser;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Standard;
using TelsaTo.Jep.Types;

using NUnit.Framework;

namespace TelsaTo.Jep.JepTests.Parser
{
    [TestFixture]
    public class ASTFunNodeTest
    {
        [Test]
        public void CreateASTFunNodeTestNumbers()
        {
            // The constructor arguments 1, 2 and 3 are passed as they stand; the assertions never
            // look at them.
            ASTFunNode funNode = new ASTFunNode(1);
            funNode.JjtOpen();
            ASTConstant left = new ASTConstant(2);
            ASTConstant right = new ASTConstant(3);
            left.Value = new JepDouble(5d);
            right.Value = new JepDouble(6d);
            // The child index sets the operand order: left goes to 0 and right to 1, and Add
            // receives them in that order.
            funNode.JjtAddChild(left, 0);
            funNode.JjtAddChild(right, 1);
            Add add = new Add();
            funNode.SetFunction("add", add);
            // ToString shows only the function name in quotes; the children do not appear in it.
            Assert.AreEqual("Function: \"add\"", funNode.ToString());
            Assert.AreEqual(2, funNode.JjtGetNumChildren());

            StandardEvaluator evaluator = new StandardEvaluator();
            object result = new object();
            // A constant evaluates to its stored value unchanged, here the JepDouble holding 5.
            result = evaluator.Eval(left);
            Assert.AreEqual(5, ((JepDouble)result).Value);
            result = evaluator.Eval(right);
            Assert.AreEqual(6, ((JepDouble)result).Value);
            Console.WriteLine(funNode.JjtGetChild(0).ToString());
            try
            {
                // If Eval throws, the exception is only printed, and result still holds JepDouble
                // 6 from the earlier Eval of right, so the assertion below then compares 11 with
                // 6.
                result = evaluator.Eval(funNode);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                Console.WriteLine(ex.Message);
            }
            // Traced: 5 from child 0 plus 6 from child 1 gives 11.
            Assert.AreEqual(11, ((JepDouble)result).Value);
        }

        [Test]
        public void CreateASTFunNodeTestStrings()
        {
            ASTFunNode funNode = new ASTFunNode(1);
            funNode.JjtOpen();
            ASTConstant left = new ASTConstant(2);
            ASTConstant right = new ASTConstant(3);
            // Strings are stored as they are, without a JepDouble-style wrapper, and Eval returns
            // them unchanged.
            left.Value = "abc";
            right.Value = "def";
            funNode.JjtAddChild(left, 0);
            funNode.JjtAddChild(right, 1);
            Add add = new Add();
            funNode.SetFunction("add", add);
            Assert.AreEqual("Function: \"add\"", funNode.ToString());
            Assert.AreEqual(2, funNode.JjtGetNumChildren());

            StandardEvaluator evaluator = new StandardEvaluator();
            object result = new object();
            result = evaluator.Eval(left);
            Assert.AreEqual("abc", result);
            result = evaluator.Eval(right);
            Assert.AreEqual("def", result);
            try
            {
                result = evaluator.Eval(funNode);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                Console.WriteLine(ex.Message);
            }
            // Add on two strings joins them in child order: "abc" at index 0, then "def" at index
            // 1, gives "abcdef" rather than "defabc".
            Assert.AreEqual("abcdef", result);
        }
    }
}
