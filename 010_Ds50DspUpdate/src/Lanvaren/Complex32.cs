using System;
using System.Runtime.InteropServices;

namespace Lanvaren
{
	/// <summary>
	/// complex32 structure for CommCtrl
	/// </summary>
	[System.Serializable]
	[StructLayout(LayoutKind.Sequential)]
	public struct Complex32 : IEquatable<Complex32>
	{
		/// <summary>
		///  real number
		/// </summary>
		public float Real;

		/// <summary>
		/// imaginary number
		/// </summary>
		public float Imaginary;

		/*******************************************************************/
		/// <summary>
		/// complex plane phase (radian)
		/// </summary>
		public float Phase
		{
			get
			{
				return (float)Math.Atan2(this.Imaginary, this.Real);
			}
		}

		/// <summary>
		/// complex plane magnitude
		/// </summary>
		public float Magnitude
		{
			get
			{
				return (float)Math.Sqrt(this.Imaginary * this.Imaginary + this.Real * this.Real);
			}
		}

		/// <summary>
		/// complex plane power
		/// </summary>
		public float Power
		{
			get
			{
				return (this.Imaginary * this.Imaginary + this.Real * this.Real);
			}
		}

		/*******************************************************************/
		/// <summary>
		///  zero
		/// </summary>
		public static readonly Complex32 ZERO = new Complex32(0.0f, 0.0f);

		/// <summary>
		///  unit 1
		/// </summary>
		public static readonly Complex32 ONE = new Complex32(1.0f, 0.0f);

		/// <summary>
		///  imaginary unit j
		/// </summary>
		public static readonly Complex32 J = new Complex32(0, 1.0f);


		/*******************************************************************/
		/// <summary>
		/// complex addition
		/// </summary>
		/// <param name="a"> first operand</param>
		/// <param name="b"> second operand </param>
		/// <returns>a + b</returns>
		public static Complex32 operator + (Complex32 a, Complex32 b)
		{
			Complex32 c = new Complex32();

			// Each sum is computed in float, so a result beyond float range becomes infinity and
			// shows in IsInfinity.
			c.Real      = a.Real + b.Real;
			c.Imaginary = a.Imaginary + b.Imaginary;

			return (c);
		}

		/// <summary>
		/// complex subtraction
		/// </summary>
		/// <param name="a"> first operand</param>
		/// <param name="b"> second operand </param>
		/// <returns>a - b</returns>
		public static Complex32 operator - (Complex32 a, Complex32 b)
		{
			Complex32 c = new Complex32();

			c.Real      = a.Real - b.Real;
			c.Imaginary = a.Imaginary - b.Imaginary;

			return (c);
		}

		/// <summary>
		/// complex multiplication
		/// </summary>
		/// <param name="a"> first operand</param>
		/// <param name="b"> second operand </param>
		/// <returns>a * b</returns>
		public static Complex32 operator * (Complex32 a, Complex32 b)
		{
			Complex32 c = new Complex32();

			// Product (a + bj)(c + dj) = (ac - bd) + (bc + ad)j; for example (1 + 2j)(3 + 4j) = -5
			// + 10j.
			c.Real      = a.Real * b.Real - a.Imaginary * b.Imaginary;
			c.Imaginary = (b.Real* a.Imaginary + a.Real * b.Imaginary);

			return (c);
		}

		/// <summary>
		/// complex division 
		/// </summary>
		/// <param name="a"> first operand</param>
		/// <param name="b"> second operand </param>
		/// <returns>a / b</returns>
		public static Complex32 operator / (Complex32 a, Complex32 b)
		{
			Complex32 c = new Complex32();

			// The quotient is multiplied by the conjugate of b over |b|^2; (1 + 2j) / (3 + 4j)
			// gives (11 + 2j) / 25 = 0.44 + 0.08j.
			c.Real      =   (a.Real * b.Real + a.Imaginary * b.Imaginary ) / (b.Real*b.Real + b.Imaginary * b.Imaginary);
			// When b is zero both parts divide by zero, so the result holds NaN or infinity and no
			// exception is thrown.
			c.Imaginary = ( (b.Real* a.Imaginary - a.Real * b.Imaginary) ) / (b.Real*b.Real + b.Imaginary * b.Imaginary);

			return (c);
		}

		/// <summary>
		/// conversion between float and complex32
		/// </summary>
		public static implicit operator Complex32(float value)
		{
			// This is implicit because every float is a complex number whose imaginary part is
			// zero.
			return new Complex32(value);
		}

		/// <summary>
		/// conversion from complex32 to complex
		/// </summary>
		public static implicit operator Complex(Complex32 value)
		{
			// Widening to double keeps every float value, so this can be implicit.
			return new Complex(value.Real, value.Imaginary);
		}

		public static explicit operator Complex32(double value)
		{
			// Narrowing to float can lose precision or overflow to infinity, so the cast must be
			// written out.
			return new Complex32((float)value);
		}

		public static explicit operator Complex32(Complex value)
		{
			return new Complex32((float)value.Real, (float)value.Imaginary);
		}

		/// <summary>
		/// zero determination
		/// </summary>
		public bool IsZero()
		{
			// A negative zero also counts as zero here, because -0.0 compares equal to 0.0.
			return ( 0.0 == this.Real) & (0.0 == this.Imaginary) ;
		}

		/// <summary>
		/// infinity determination
		/// </summary>
		public bool IsInfinity()
		{
			// Only one part needs to be infinite for the whole value to count as infinite.
			return float.IsInfinity(this.Real) | float.IsInfinity(this.Imaginary);
		}

		/// <summary>
		/// NaN determination
		/// </summary>
		public bool IsNaN()
		{
			return float.IsNaN(this.Real) | float.IsNaN(this.Imaginary);
		}

		/// <summary>
		/// ToString
		/// </summary>
		public override string ToString()
		{
			// A negative imaginary part is printed after a minus sign, so 1 - 2j gives "1 - 2i"
			// and not "1 + -2i".
			if (this.Imaginary < 0)
			{
				return string.Format("{0} - {1}i", this.Real, -this.Imaginary);
			}
			else
			{
				return string.Format("{0} + {1}i", this.Real, this.Imaginary);
			}
		}

		/// <summary>
		/// equality
		/// </summary>
		public bool Equals(Complex32 other)
		{
			// Parts are compared with ==, so a value holding NaN is never equal to itself.
			return (this.Real == other.Real) && (this.Imaginary == other.Imaginary);
		}

		/// <summary>
		/// override Equals
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is Complex32))
			{
				return false;
			}
			Complex32 aComplex = (Complex32)obj;
			return (this.Real == aComplex.Real) && (this.Imaginary == aComplex.Imaginary);
		}

		/// <summary>
		/// GetHashCode
		/// </summary>
		public override int GetHashCode()
		{
			// XOR makes swapped parts collide; (1, 2) and (2, 1) get the same hash.
			return Real.GetHashCode() ^ Imaginary.GetHashCode();
		}

		/// <summary>
		/// constructor1 (real)
		/// </summary>
		public Complex32(float real)
		{
			this.Real = real;
			this.Imaginary = 0.0f;
		}

		/// <summary>
		/// constructor2 (real, imaginary)
		/// </summary>
		public Complex32(float real, float imaginary)
		{
			this.Real = real;
			this.Imaginary = imaginary;
		}

	}
}
