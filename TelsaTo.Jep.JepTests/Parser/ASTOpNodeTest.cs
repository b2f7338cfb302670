/*
 * Checks that an operator node returns the Operator assigned through its Op property, here Add
 * under the symbol "+".
 */
using TelsaTo.Jep;
using TelsaTo.Jep.Parser;
using TelsaTo.Jep.Functions;

using NUnit.Framework;

namespace TelsaTo.Jep.JepTests.Parser
{
    [TestFixture]
    public class ASTOpNodeTest
    {
        [Test]
        public void TestGetOperator()
        {
            ASTOpNode opNode = new ASTOpNode(1);
            opNode.Op = new Operator("+", new Add(), 18);
            Assert.IsNotNull(opNode.GetOperator());
            Assert.IsInstanceOf(typeof(Operator), opNode.GetOperator());
        }
        
    }
}
