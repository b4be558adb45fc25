using System;
using System.Runtime.InteropServices;

namespace Lanvaren
{
	/// <summary>
	/// complex structure for CommCtrl
	/// </summary>
	[System.Serializable]
	[StructLayout(LayoutKind.Sequential)]
	public struct Complex : IEquatable<Complex>
	{
		/// <summary>
		/// real number
		/// </summary>
		public double Real;

		/// <summary>
		/// imaginary number
		/// </summary>
		public double Imaginary;

		/*******************************************************************/
		/// <summary>
		/// complex plane phase (radian)
		/// </summary>
		public double Phase
		{
			get
			{
				return Math.Atan2(this.Imaginary, this.Real);
			}
		}

		/// <summary>
		/// complex plane magnitude
		/// </summary>
		public  double Magnitude
		{
			get
			{
				// Squares are added before the root, so parts above about 1e154 overflow to
				// infinity even when the true magnitude fits in a double.
				return Math.Sqrt(this.Imaginary * this.Imaginary + this.Real * this.Real);
			}
		}

		/// <summary>
		/// complex plane power
		/// </summary>
		public double Power
		{
			get
			{
				// This is the squared magnitude; for 3 + 4j it is 25, while Magnitude is 5.
				return (this.Imaginary * this.Imaginary + this.Real * this.Real);
			}
		}


		/*******************************************************************/
		/// <summary>
		/// zero
		/// </summary>
		public static readonly Complex ZERO = new Complex(0, 0);

		/// <summary>
		/// unit 1
		/// </summary>
		public static readonly Complex ONE = new Complex(1.0, 0);

		/// <summary>
		/// imaginary unit j
		/// </summary>
		public static readonly Complex J = new Complex(0, 1.0);


		/*******************************************************************/
		/// <summary>
		/// complex addition
		/// </summary>
		/// <returns>a + b</returns>
		public static Complex operator + (Complex a, Complex b)
		{
			Complex c = new Complex();

			c.Real      = a.Real + b.Real;
			c.Imaginary = a.Imaginary + b.Imaginary;

			return (c);
		}

		/// <summary>
		/// complex subtraction 
		/// </summary>
		/// <returns>a - b</returns>
		public static Complex operator - (Complex a, Complex b)
		{
			Complex c = new Complex();

			c.Real      = a.Real - b.Real;
			c.Imaginary = a.Imaginary - b.Imaginary;

			return (c);
		}

		/// <summary>
		/// complex multiplication 
		/// </summary>
		/// <returns>a * b</returns>
		public static Complex operator * (Complex a, Complex b)
		{
			Complex c = new Complex();

			// Same rule as Complex32, with the arithmetic done in double.
			c.Real      = a.Real * b.Real - a.Imaginary * b.Imaginary;
			c.Imaginary = (b.Real* a.Imaginary + a.Real * b.Imaginary);

			return (c);
		}

		/// <summary>
		/// complex division 
		/// </summary>
		/// <returns>a / b</returns>
		public static Complex operator / (Complex a, Complex b)
		{
			Complex c = new Complex();

			// The denominator |b|^2 is computed twice, once for each part; a zero divisor yields
			// NaN or infinity and does not throw.
			c.Real      =   (a.Real * b.Real + a.Imaginary * b.Imaginary ) / (b.Real*b.Real + b.Imaginary * b.Imaginary);
			c.Imaginary = ( (b.Real* a.Imaginary - a.Real * b.Imaginary) ) / (b.Real*b.Real + b.Imaginary * b.Imaginary);

			return (c);
		}

		/// <summary>
		/// conversion between double and complex
		/// </summary>
		public static implicit operator Complex(double value)
		{
			// This is implicit because a real double becomes a complex number whose imaginary part
			// is zero.
			return new Complex(value);
		}

		/// <summary>
		/// zero determination
		/// </summary>
		public bool IsZero()
		{
			// The non-short-circuit & evaluates both comparisons, and 0.0 == -0.0 holds.
			return (0.0 == this.Real) & (0.0 == this.Imaginary);
		}

		/// <summary>
		/// infinity determination
		/// </summary>
		public bool IsInfinity()
		{
			// One infinite part is enough for the value to count as infinite, whatever the other
			// part holds.
			return double.IsInfinity(this.Real) | double.IsInfinity(this.Imaginary);
		}

		/// <summary>
		/// NaN determination
		/// </summary>
		public bool IsNaN()
		{
			return double.IsNaN(this.Real) | double.IsNaN(this.Imaginary);
		}

		/// <summary>
		/// ToString
		/// </summary>
		public override string ToString()
		{
			// A negative imaginary part is printed as a subtraction of its absolute value;
			// formatting follows the current culture.
			if (this.Imaginary < 0)
			{
				return string.Format("{0} - {1}i",this.Real,-this.Imaginary);
			}
			else
			{
				return string.Format("{0} + {1}i",this.Real,this.Imaginary);
			}
		}

		/// <summary>
		/// equality
		/// </summary>
		public bool Equals(Complex other)
		{
			// Because == is used, NaN parts make Equals return false, even when a value is
			// compared with itself.
			return (this.Real == other.Real) && (this.Imaginary == other.Imaginary);
		}

		/// <summary>
		/// override Equals
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is Complex))
			{
				return false;
			}
			Complex aComplex = (Complex)obj;
			return (this.Real == aComplex.Real) && (this.Imaginary == aComplex.Imaginary);
		}

		/// <summary>
		/// GetHashCode
		/// </summary>
		public override int GetHashCode()
		{
			// Parts that are swapped give the same hash, and so does 0 + 0j compared with x + xj.
			return Real.GetHashCode() ^ Imaginary.GetHashCode();
		}

		/// <summary>
		/// constructor1 (real)
		/// </summary>
		public Complex(double real)
		{
			this.Real = real;
			this.Imaginary = 0.0;
		}

		/// <summary>
		/// constructor2 (real , imaginary)
		/// </summary>
		public Complex(double real,double imaginary)
		{
			this.Real = real;
			this.Imaginary = imaginary;
		}

	}
}
