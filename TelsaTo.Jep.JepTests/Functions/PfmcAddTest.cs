/*
 * NUnit tests of the Add function: one pushes operands on a stack and calls Run, one calls
 * Evaluate on plain doubles, and the rest call the AddOp overloads for numbers, strings, complex
 * values and lists. Each test creates its own Add, so no state is shared between tests and they
 * can run in any order.
 */
using System;
using TelsaTo.Jep;
using System.Collections;
using System.Collections.Generic;
using NUnit.Framework;
using TelsaTo.Jep.Functions;
using TelsaTo.Jep.Operators;
using TelsaTo.Jep.Types;
using TelsaTo.Jep.Tokens;
 
namespace TelsaTo.Jep.JepTests.Functions
{
	/// <summary>
    /// A test class to test the Add function.
    /// </summary>
    [TestFixture]
    public class PfmcAddTest
    {
		/// <summary>
        /// test of the run method
        /// </summary>
        [Test]
        public void RunTest()
        {
            Add add = new Add();
            Stack<object> inStack = new Stack<object>();
            string str = "ab";
            inStack.Push(str);
            inStack.Push(str);
            // The count must match the two pushes above. Both operands are the same "ab", so
            // "abab" shows that strings concatenate but cannot show which operand comes first.
            add.SetCurNumberOfParameters(2);
            add.Run(inStack);
            string result = (string) inStack.Pop();
            Assert.AreEqual ("abab",result);
        }
       	/// <summary>
        /// test of the evaluate method
        /// </summary>
        [Test]
        public void EvaluateTest()
        {
			Add add = new Add();            
			double v1 = 1;
			double v2 = 2;   
			double rv = 3;       
			double result;
			// The trace is 1 + 2 = 3. An exact comparison of doubles holds here because small
			// integers are stored exactly.
			result = add.Evaluate(v1, v2);
			Assert.AreEqual(rv,result);

		}
		/// <summary>
        /// test of the AddOp method
        /// </summary>
        [Test]
        public void AddTestDoubles()
        {
            Add add = new Add();
            JepDouble op1 = new JepDouble(0);
            JepDouble op2 = new JepDouble(0);
            JepDouble result = new JepDouble(0);
            JepDouble result2 = null;
            // The trace is 0 + 0 = 0. The Value fields are compared rather than the two JepDouble
            // references, which are different objects.
            result2 = add.AddOp(op1, op2);

            
            Assert.AreEqual(result.Value, result2.Value);
            
        }
		/// <summary>
        /// test of the AddOp method
        /// </summary>
        [Test]
		public void AddTestObjects()
		{
			Add add = new Add();
			object op1 = "ab";
			object op2 = "cd";
			object result = "abcd";
			object result2 = null;
			// The expected "abcd" follows argument order: "ab" then "cd".
			result2 = add.AddOp(op1, op2); 
			
			Assert.AreEqual(result, result2);           
		}

		/// <summary>
        /// test of the AddOp method
        /// </summary>
        [Test]
		public void AddTestComplexDouble()
		{
			Add add = new Add();
			Complex op1 = new Complex(1, 1);
			JepDouble op2 = new JepDouble(2);
			Complex result = new Complex(3,1);
			Complex result2 = null;
			// The trace is (1+1i) + 2 = 3+1i: the real part gains 2 and the imaginary part is
			// kept.
			result2 = add.AddOp(op1, op2); 

			Assert.IsTrue(result.IsEqual(result2));           
			
			
		}
		/// <summary>
        /// test of the AddOp method
        /// </summary>
        [Test]
		public void AddTestArrayLists()
		{
			Add add = new Add();
            ArrayList op1 = new ArrayList(2);
            ArrayList op2 = new ArrayList(2);
            ArrayList result = new ArrayList(2);
        
            ArrayList result2 = null;            
            
            op1.Insert(0, "a");
            op2.Insert(0, "b");
            result.Insert(0, "ab");
            
            op1.Insert(1, "ab");
            op2.Insert(1, "cd");
            result.Insert(1, "abcd");
                           
            // Elements are paired by index: "a"+"b" gives "ab" and "ab"+"cd" gives "abcd".
            result2 = add.AddOp(op1, op2);             

            // Counts are checked first so that the indexed loop below stays within range.
            Assert.AreEqual(result.Count, result2.Count);
            for(int i = 0; i < result.Count; i++) {
				Assert.AreEqual(result[i], result2[i]);
            }
		}
		/// <summary>
        /// test of the AddOp method
        /// </summary>
        [Test]
		public void AddTestComplex()
		{
			Add add = new Add();
			Complex op1 = new Complex(1, 1);
			Complex op2 = new Complex(2, 2);
			Complex result = new Complex(3, 3);
			Complex result2 = null;
			// The trace is (1+1i) + (2+2i) = 3+3i.
			result2 = add.AddOp(op1, op2); 

			Assert.IsTrue(result.IsEqual(result2));           
			
			
		}

        /// <summary>
        /// test of the constructor
        /// </summary>
        [Test]
        public void AddConstructorTest() 
        {
            Add add = new Add();

            // The test passes whenever the constructor returns without throwing.
            Assert.IsTrue(add != null);
        }

    }
}
