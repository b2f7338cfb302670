/*
 * Parses expressions with JepInstance and compares the root node's printed form. In the default
 * mode "a+b+c" prints back exactly as written, and FULL_BRACKET mode brackets every operand and
 * subexpression.
 */
using TelsaTo.Jep;
using TelsaTo.Jep.Parser;

using NUnit.Framework;

namespace TelsaTo.Jep.JepTests {
  [TestFixture]
  public class PrintVisitorTest {
    [Test]
    public void testSimpleExpr() {
      string expr = "a+b+c";
      JepInstance jep = new JepInstance();
      jep.Parse(expr);
      Assert.AreEqual( expr, jep.RootNodeToString() );
      
      expr = "x*y/z";
      // With FULL_BRACKET switched on, every operand and subexpression is wrapped in brackets,
      // showing left-to-right grouping of * and /.
      string correctOutput="((x)*(y))/(z)";
      jep.PrintVisitor.SetMode(PrintVisitor.FULL_BRACKET, true);
      jep.Parse(expr);
      Assert.AreEqual(correctOutput, jep.RootNodeToString() );
    }

    [Test]
    public void testChildPrintVisitor() {

      string expr="a+b-c";
      JepInstance j = new JepInstance();
      // This test has no assertion, so it passes as long as SetComponents accepts the array
      // without throwing.
      IJepComponent[] comps = { new ValuePrintVisitor() };
      j.SetComponents(comps);
    }

    /// <summary>
    /// Overrides the visit for constants so that each constant's Value is written as it stands, and
    /// the visit data is returned unchanged.
    /// </summary>
    private class ValuePrintVisitor : PrintVisitor {
      public override object Visit(ASTConstant node, object data) {
        sb.Append( node.Value );
        return data;
      }
    }
  }

  
}
