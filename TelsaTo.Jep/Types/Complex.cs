/*
 * Holds a complex number as two mutable doubles. Add, Sub, Mul, Neg and Conj work directly on the
 * parts. Division and the transcendental functions convert to System.Numerics.Complex through N
 * and come back through From. Every operation returns a new instance, while Re, Im and Set change
 * this one in place. Equality compares both parts, exactly unless a tolerance is given.
 */
using System;
using NComplex = System.Numerics.Complex;

namespace TelsaTo.Jep.Types
{
    /// <summary>
    /// A complex number. The operations return new values and leave this one as it is; the
    /// transcendental functions are those of System.Numerics.Complex.
    /// </summary>
    public class Complex
    {
        private double re, im;

        public Complex() : this(0, 0) { }

        public Complex(double re) : this(re, 0) { }

        public Complex(double re, double im)
        {
            this.re = re;
            this.im = im;
        }

        /// <summary>
        /// Copies the two parts, so a later Set on either instance leaves the other unchanged.
        /// </summary>
        public Complex(Complex z) : this(z.re, z.im) { }

        public Complex(JepDouble d) : this(d.Value, 0) { }

        public double Re
        {
            get { return re; }
            set { re = value; }
        }

        public double Im
        {
            get { return im; }
            set { im = value; }
        }

        public void Set(double re, double im)
        {
            this.re = re;
            this.im = im;
        }

        public void Set(Complex z)
        {
            Set(z.re, z.im);
        }

        /// <summary>
        /// Each read builds a fresh value from the current parts, so a later Set does not affect a
        /// value already taken.
        /// </summary>
        private NComplex N
        {
            get { return new NComplex(re, im); }
        }

        private static Complex From(NComplex z)
        {
            return new Complex(z.Real, z.Imaginary);
        }

        public Complex Add(Complex z) { return new Complex(re + z.re, im + z.im); }
        public Complex Sub(Complex z) { return new Complex(re - z.re, im - z.im); }
        public Complex Mul(double d) { return new Complex(re * d, im * d); }
        /// <summary>
        /// (a+bi)(c+di) = (ac-bd) + (ad+bc)i, e.g. (1+2i)(3+4i) = (3-8) + (4+6)i = -5+10i.
        /// </summary>
        public Complex Mul(Complex z) { return new Complex(re * z.re - im * z.im, re * z.im + im * z.re); }
        public Complex Div(Complex z) { return From(N / z.N); }
        public Complex Neg() { return new Complex(-re, -im); }
        public Complex Conj() { return new Complex(re, -im); }

        /// <summary>A whole exponent multiplies exactly, by repeated squaring; any other goes through exp and log.</summary>
        public Complex Pow(double exponent)
        {
            // NaN and fractional exponents fail the Floor test, and infinite or huge whole ones
            // fail the range test, so all of these go through NComplex.Pow.
            if (exponent != Math.Floor(exponent) || Math.Abs(exponent) > int.MaxValue) return From(NComplex.Pow(N, exponent));
            // square starts as this; Mul returns new instances, so this is never altered.
            Complex result = new Complex(1, 0), square = this;
            // Walks the bits of |exponent|. For 5 (binary 101), n=5 sets result=z and square=z^2;
            // n=2 only squares to z^4; n=1 sets result=z*z^4=z^5. For 0 the loop does not run and
            // the result is 1.
            for (long n = (long)Math.Abs(exponent); n > 0; n >>= 1)
            {
                if ((n & 1) == 1) result = result.Mul(square);
                square = square.Mul(square);
            }
            // A negative exponent takes the reciprocal of the positive power, e.g. z^-2 = 1/(z*z).
            return exponent < 0 ? new Complex(1, 0).Div(result) : result;
        }

        public Complex Pow(Complex exponent)
        {
            // A purely real exponent goes to Pow(double), so whole exponents keep the exact
            // repeated-squaring path.
            return exponent.im == 0 ? Pow(exponent.re) : From(NComplex.Pow(N, exponent.N));
        }

        public double Abs() { return Math.Sqrt(Abs2()); }
        /// <summary>
        /// The squared modulus without a square root, e.g. 3+4i gives 25, and Abs gives 5.
        /// </summary>
        public double Abs2() { return re * re + im * im; }
        /// <summary>
        /// Atan2 gives the angle in (-pi, pi], e.g. -1+0i gives pi.
        /// </summary>
        public double Arg() { return Math.Atan2(im, re); }
        public Complex Sqrt() { return From(NComplex.Sqrt(N)); }
        public Complex Exp() { return From(NComplex.Exp(N)); }
        public Complex Log() { return From(NComplex.Log(N)); }
        public Complex Sin() { return From(NComplex.Sin(N)); }
        public Complex Cos() { return From(NComplex.Cos(N)); }
        public Complex Tan() { return From(NComplex.Tan(N)); }
        public Complex Asin() { return From(NComplex.Asin(N)); }
        public Complex Acos() { return From(NComplex.Acos(N)); }
        public Complex Atan() { return From(NComplex.Atan(N)); }
        public Complex Sinh() { return From(NComplex.Sinh(N)); }
        public Complex Cosh() { return From(NComplex.Cosh(N)); }
        public Complex Tanh() { return From(NComplex.Tanh(N)); }

        /// <summary>asinh z = ln(z + sqrt(z^2 + 1))</summary>
        public Complex Asinh() { return From(NComplex.Log(N + NComplex.Sqrt(N * N + 1))); }

        /// <summary>acosh z = ln(z + sqrt(z + 1) sqrt(z - 1))</summary>
        public Complex Acosh() { return From(NComplex.Log(N + NComplex.Sqrt(N + 1) * NComplex.Sqrt(N - 1))); }

        /// <summary>atanh z = ln((1 + z) / (1 - z)) / 2</summary>
        public Complex Atanh() { return From(NComplex.Log((1 + N) / (1 - N)) / 2); }

        public bool IsNaN() { return double.IsNaN(re) || double.IsNaN(im); }
        public bool IsInfinite() { return double.IsInfinity(re) || double.IsInfinity(im); }

        public bool IsEqual(Complex z)
        {
            // A tolerance of 0 demands equal parts; a NaN part never compares equal, since any
            // comparison with NaN is false.
            return IsEqual(z, 0);
        }

        /// <summary>Both parts differ by no more than the tolerance.</summary>
        public bool IsEqual(Complex z, double tolerance)
        {
            return Math.Abs(re - z.re) <= tolerance && Math.Abs(im - z.im) <= tolerance;
        }

        public bool IsEqual(object obj)
        {
            // Only another Complex can be equal; a double or JepDouble is not.
            return obj is Complex && IsEqual((Complex)obj);
        }

        public override bool Equals(object obj)
        {
            return IsEqual(obj);
        }

        public int HashCode()
        {
            // Combines the part hashes by XOR, so a+bi and b+ai hash alike.
            return re.GetHashCode() ^ im.GetHashCode();
        }

        public override int GetHashCode()
        {
            return HashCode();
        }

        // The real part as other number types; the imaginary part is dropped.
        public double DoubleValue() { return re; }
        public float FloatValue() { return (float)re; }
        public long LongValue() { return (long)re; }
        public int IntValue() { return (int)re; }

        public override string ToString()
        {
            // Each part is printed with JepDouble.ToString, e.g. 1+2i prints as "(1.0, 2.0)".
            return "(" + JepDouble.ToString(re) + ", " + JepDouble.ToString(im) + ")";
        }
    }
}
