/*
 * Exercises the Complex number type: constructors, accessors and setters, arithmetic, powers,
 * conversions to real numeric types, and the NaN and infinity checks. In the tests that run, every
 * Complex result is compared through IsEqual, either the one-argument form or the form given a
 * tolerance of 0d. Plain numbers and booleans go through Assert.AreEqual. Inputs are chosen so
 * that each result can be worked out by hand, such as 3+4i, whose modulus is 5. Tests marked
 * Ignore are skipped, so their bodies never run.
 */
using System;
using TelsaTo.Jep.Types;

using NUnit.Framework;

namespace TelsaTo.Jep.JepTests.Standard
{
    [TestFixture]
    public class ComplexTest
    {
        [Test]
        public void ToStringTest()
        {
            // The expected text puts the real part first, then the imaginary part, inside
            // parentheses and separated by a comma and a space.
            Complex value = new Complex(1.2, 3.4);
            string expected = "(1.2, 3.4)";
            string actual = value.ToString();
            Assert.AreEqual(expected, actual);
        }

        /// <summary>
        /// Ignore makes NUnit report the test as ignored with the given reason instead of running
        /// it; the same holds for every test below that carries this attribute.
        /// </summary>
        [Test]
        [Ignore("TODO - Complete Test")]
        public void TanHTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Tanh();
            Assert.IsTrue(expected.IsEqual(actual));
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void TanTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Tan();
            Assert.IsTrue(expected.IsEqual(actual));
        }

        [Test]
        public void SubTest()
        {
            // Subtraction is done part by part: (3+3i) - (2+2i) = (3-2) + (3-2)i = 1+1i.
            Complex value = new Complex(3d, 3d);
            Complex other = new Complex(2d, 2d);
            Complex expected = new Complex(1d, 1d);
            Complex actual = value.Sub(other);
            Assert.IsTrue(expected.IsEqual(actual));
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void SqrtTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Sqrt();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void SinHTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Sinh();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void SinTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Sin();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void SetReTest()
        {
            Complex value = new Complex(1.1, 1.1);
            double re = 2.2;
            // Setting Re must leave the imaginary part alone, so 1.1+1.1i becomes 2.2+1.1i.
            value.Re = re;
            Assert.IsTrue(value.IsEqual(new Complex(2.2, 1.1)));
        }

        [Test]
        public void SetImTest()
        {
            Complex value = new Complex(1.1, 1.1);
            double im = 2.2;
            // Setting Im must leave the real part alone, so 1.1+1.1i becomes 1.1+2.2i.
            value.Im = im;
            Assert.IsTrue(value.IsEqual(new Complex(1.1, 2.2)));
        }

        [Test]
        public void SetTest1()
        {
            Complex value = new Complex(1.1, 1.1);
            double re = 2.2;
            double im = 2.2;
            // The two-double Set overload replaces both parts in one call.
            value.Set(re, im);
            Assert.IsTrue(value.IsEqual(new Complex(2.2, 2.2)));
        }

        [Test]
        public void SetTest()
        {
            Complex value = new Complex(1.1, 1.1);
            Complex other = new Complex(2.2, 2.2);
            // The Complex overload of Set copies both parts of other into value; other itself is
            // not checked afterwards.
            value.Set(other);
            Assert.IsTrue(value.IsEqual(new Complex(2.2, 2.2)));
        }

        [Test]
        public void PowerTestDouble()
        {
            Complex one = new Complex(1d, 0d);
            Complex minusOne = new Complex(-1d, 0d);
            Complex i = new Complex(0d, 1d);
            // The exponent is given as a double. The expected results are 1^-1 = 1, 1^1 = 1,
            // (-1)^2 = 1 and i^2 = -1, each checked with a tolerance argument of 0d.
            Assert.IsTrue(one.Pow(-1d).IsEqual(one, 0d));
            Assert.IsTrue(one.Pow(1d).IsEqual(one, 0d));
            Assert.IsTrue(minusOne.Pow(2d).IsEqual(one, 0d));
            Assert.IsTrue(i.Pow(2d).IsEqual(minusOne, 0d));
        }

        [Test]
        public void PowerTestComplex()
        {
            Complex one = new Complex(1d, 0d);
            Complex minusOne = new Complex(-1d, 0d);
            Complex i = new Complex(0d, 1d);
            Complex two = new Complex(2d, 0d);
            // The same four cases as the double-exponent test, with the exponent given as a
            // Complex. For example, i raised to 2+0i must give -1+0i, just as i^2 does with a
            // double exponent.
            Assert.IsTrue(one.Pow(one).IsEqual(one, 0d));
            Assert.IsTrue(one.Pow(minusOne).IsEqual(one, 0d));
            Assert.IsTrue(minusOne.Pow(two).IsEqual(one, 0d));
            Assert.IsTrue(i.Pow(two).IsEqual(minusOne, 0d));
        }

        [Test]
        public void NegTest()
        {
            Complex value = new Complex(1.1, 1.1);
            Complex expected = new Complex(-1.1, -1.1);
            // Negation flips the sign of both parts: 1.1+1.1i becomes -1.1-1.1i.
            Complex actual = value.Neg();
            Assert.IsTrue(expected.IsEqual(actual));
        }

        [Test]
        public void MulTestDouble()
        {
            Complex one = new Complex(1d, 0d);
            Complex minusOne = new Complex(-1d, 0d);
            Complex i = new Complex(0d, 1d);
            // Multiplying by a real double scales both parts. For example, (1+0i) * -1 = -1+0i,
            // which equals minusOne.
            Assert.IsTrue(one.Mul(1d).IsEqual(one, 0d));
            Assert.IsTrue(one.Mul(-1d).IsEqual(minusOne, 0d));
            Assert.IsTrue(minusOne.Mul(1d).IsEqual(minusOne, 0d));
        }

        [Test]
        public void MulTestComplex()
        {
            Complex one = new Complex(1d, 0d);
            Complex minusOne = new Complex(-1d, 0d);
            Complex i = new Complex(0d, 1d);
            // Traced for i*i: (0*0 - 1*1) + (0*1 + 1*0)i = -1 + 0i, which equals minusOne. The
            // other cases check that 1 acts as an identity on either side.
            Assert.IsTrue(one.Mul(one).IsEqual(one, 0d));
            Assert.IsTrue(one.Mul(minusOne).IsEqual(minusOne, 0d));
            Assert.IsTrue(minusOne.Mul(one).IsEqual(minusOne, 0d));
            Assert.IsTrue(i.Mul(i).IsEqual(minusOne, 0d));
        }

        [Test]
        public void LongValueTest()
        {
            // 1234567890123456 is below 2^53 = 9007199254740992, so a double holds it exactly and
            // the expected long can match with no rounding. The imaginary part, 123, does not
            // enter the expected value.
            Complex value = new Complex(1234567890123456.0, 123d);
            long expected = 1234567890123456L;
            long actual = value.LongValue();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void LogTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Log();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void IsNaNTest()
        {
            // IsNaN must be true when either part is NaN: the real part alone, the imaginary part
            // alone, or both. It must be false when both parts are finite.
            Complex value = new Complex(double.NaN, 1.1);
            bool expected = true;
            bool actual = value.IsNaN();
            Assert.AreEqual(expected, actual);

            value = new Complex(1.1, double.NaN);
            expected = true;
            actual = value.IsNaN();
            Assert.AreEqual(expected, actual);

            value = new Complex(double.NaN, double.NaN);
            expected = true;
            actual = value.IsNaN();
            Assert.AreEqual(expected, actual);

            value = new Complex(1.1, 1.1);
            expected = false;
            actual = value.IsNaN();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void IsInfiniteTest()
        {
            // Positive and negative infinity must count in either part, and in both parts at once.
            // A value with two finite parts, 1.1+1.1i, must not count.
            Complex value = new Complex(double.PositiveInfinity, 1.1);
            bool expected = true;
            bool actual = value.IsInfinite();
            Assert.AreEqual(expected, actual);

            value = new Complex(double.NegativeInfinity, 1.1);
            expected = true;
            actual = value.IsInfinite();
            Assert.AreEqual(expected, actual);

            value = new Complex(1.1, double.PositiveInfinity);
            expected = true;
            actual = value.IsInfinite();
            Assert.AreEqual(expected, actual);

            value = new Complex(1.1, double.NegativeInfinity);
            expected = true;
            actual = value.IsInfinite();
            Assert.AreEqual(expected, actual);

            value = new Complex(double.PositiveInfinity, double.PositiveInfinity);
            expected = true;
            actual = value.IsInfinite();
            Assert.AreEqual(expected, actual);

            value = new Complex(double.NegativeInfinity, double.NegativeInfinity);
            expected = true;
            actual = value.IsInfinite();
            Assert.AreEqual(expected, actual);

            value = new Complex(1.1, 1.1);
            expected = false;
            actual = value.IsInfinite();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void IsEqualTestTolerance()
        {
            Complex value = new Complex(1.1, 1.1);
            Complex other = new Complex(1.1, 1.1);
            double tolerance = 0d;
            bool expected = true;
            // Both values are built from the same literals, so their parts are identical, and the
            // tolerance argument is 0d.
            bool actual = value.IsEqual(other, tolerance);
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void IsEqualTestObject()
        {
            Complex value = new Complex(1.1, 1.1);
            // Declaring other as object makes the compiler choose the IsEqual overload that
            // accepts object, so this test covers that path and not the Complex-typed one.
            object other = new Complex(1.1, 1.1);
            bool expected = true;
            bool actual = value.IsEqual(other);
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void IntValueTest()
        {
            Complex value = new Complex(123d, 1.1);
            int expected = 123;
            // The expected 123 is the real part; the imaginary 1.1 does not enter it.
            int actual = value.IntValue();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void HashCodeTest()
        {
            Complex value = new Complex();
            int expected = 0;
            int actual = value.HashCode();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void GetReTest()
        {
            Complex value = new Complex(1.1, 2.2);
            double expected = 1.1;
            double actual = value.Re;
            // With no delta, AreEqual compares the values exactly.
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void GetImTest()
        {
            Complex value = new Complex(1.1, 2.2);
            double expected = 2.2;
            double actual = value.Im;
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void FloatValueTest()
        {
            Complex value = new Complex(1.1, 2.2);
            // The expected value is the float literal 1.1f, so the comparison is made in float
            // precision. The double 1.1 is a different number once 1.1f is widened back to double.
            float expected = 1.1f;
            float actual = value.FloatValue();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void DoubleValueTest()
        {
            Complex value = new Complex(1.1, 2.2);
            double expected = 1.1;
            // The expected value is the real part, 1.1, carried through unchanged as a double.
            double actual = value.DoubleValue();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void DivTest()
        {
            Complex value = new Complex();
            Complex divisor = null;
            Complex expected = null;
            Complex actual = value.Div(divisor);
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void CosHTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Cosh();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void CosTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Cos();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void ConjTest()
        {
            Complex value = new Complex(1.1, 2.2);
            // The conjugate keeps the real part and negates the imaginary part: 1.1+2.2i becomes
            // 1.1-2.2i.
            Complex expected = new Complex(1.1, -2.2);
            Complex actual = value.Conj();
            Assert.IsTrue(expected.IsEqual(actual));
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void ATanHTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Atanh();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void ATanTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Atan();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void ASinHTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Asinh();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void ASinTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Asin();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void ArgTest()
        {
            Complex value = new Complex();
            double expected = 0d;
            double actual = value.Arg();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void AddTest()
        {
            Complex value = new Complex(1.1, 2.2);
            Complex other = new Complex(3.3, 5.5);
            // The expected value is the part-by-part sum: 1.1+3.3 for the real part and 2.2+5.5
            // for the imaginary part, written as 4.4+7.7i.
            Complex expected = new Complex(4.4, 7.7);
            Complex actual = value.Add(other);
            Assert.IsTrue(expected.IsEqual(actual));
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void ACosHTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Acosh();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        [Ignore("TODO - Complete Test")]
        public void ACosTest()
        {
            Complex value = new Complex();
            Complex expected = null;
            Complex actual = value.Acos();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void Abs2Test()
        {
            // Abs2 is the squared modulus, with no square root: 2*2 + 3*3 = 4 + 9 = 13, which is
            // exact in doubles.
            Complex value = new Complex(2d, 3d);
            double expected = 13d;
            double actual = value.Abs2();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void AbsTest()
        {
            // A 3-4-5 triangle: sqrt(3*3 + 4*4) = sqrt(25) = 5, which is exact, so an exact
            // comparison is meaningful.
            Complex value = new Complex(3d, 4d);
            double expected = 5d;
            double actual = value.Abs();
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void ComplexConstructorTestDoubleReal()
        {
            double re = 1.1;
            // Only the real part is asserted here; the imaginary part set by the single-argument
            // constructor is not checked.
            Complex value = new Complex(re);
            double actual = value.Re;
            double expected = 1.1;
            Assert.AreEqual(expected, actual);
        }

        [Test]
        public void ComplexConstructorTestNull()
        {
            // The parameterless constructor must give the same value as 0+0i built explicitly.
            Complex value = new Complex();
            Complex expected = new Complex(0d, 0d);
            Assert.IsTrue(value.IsEqual(expected));
        }

        [Test]
        public void ComplexConstructorTestDoubleBoth()
        {
            double re = 1.1;
            double im = 2.2;
            Complex value = new Complex(re, im);
            double expectedRe = 1.1;
            double actualRe = value.Re;
            double expectedIm = 2.2;
            double actualIm = value.Im;
            Assert.AreEqual(expectedIm, actualIm);
            Assert.AreEqual(expectedRe, actualRe);
        }

        [Test]
        public void ComplexConstructorTestComplex()
        {
            Complex original = new Complex(1.1, 2.2);
            // The copy constructor's result must match the original part for part under IsEqual.
            Complex copy = new Complex(original);
            Assert.IsTrue(copy.IsEqual(original));
        }
    }
}
