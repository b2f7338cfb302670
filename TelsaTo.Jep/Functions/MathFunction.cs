using System;
using System.Collections.Generic;
using TelsaTo.Jep.Types;

namespace TelsaTo.Jep.Functions
{
    /// <summary>
    /// A function of one number: sin, cos, tan, their inverses and hyperbolic forms, log, ln, exp,
    /// sqrt, abs, and arg, cmod, re, im and conj. A real argument gives a double, a complex one a
    /// Complex (or a double where the function says so). Functions that go complex below zero
    /// (ln, log, sqrt) give a Complex for a negative real.
    /// </summary>
    public class MathFunction : PostfixMathCommand
    {
        private readonly Func<double, double> real;
        private readonly Func<Complex, object> complex;
        private readonly bool complexBelowZero;

        public MathFunction(Func<double, double> real, Func<Complex, object> complex, bool complexBelowZero = false) : base(1)
        {
            this.real = real;
            this.complex = complex;
            this.complexBelowZero = complexBelowZero;
        }

        public override void Run(Stack<object> stack)
        {
            object arg = stack.Pop();
            if (arg is Complex) stack.Push(complex((Complex)arg));
            else
            {
                double d = ToDouble(arg);
                stack.Push(complexBelowZero && d < 0 ? complex(new Complex(d)) : real(d));
            }
        }
    }
}
