/*
 * Holds one complex series either as separate real and imaginary arrays or as Complex values.
 */
namespace Zensatro.Shared.BelmeRel
{
    /// <summary>実数と虚数に分かれる複素数配列のクラス</summary>
    public class ComplexArray
    {
        public double[] Img { get; set; }

        public double[] Real { get; set; }
        public System.Numerics.Complex[] Complices { get; set; }
    }
}
