/*
 * Builds the full path of a file name that does not yet exist in a directory, as prefix plus
 * zero-padded number plus extension. The number walks forward from a start drawn from one shared
 * Random and wraps modulo 10^digit, and the first free name wins.
 */
using System;
using System.IO;

namespace Zensatro.Shared.BelmeRel
{
  /// <summary>
  /// ブロックデータファイル用拡張メソッド
  /// </summary>
  public static class BlockDataFileExt
  {
    /// <summary>
    /// 付与ランダム数値部分の最下位桁数
    /// </summary>
    public const int LOWERLIMITOFDIGIT = 5;

    /// <summary>
    /// ランダムに文字列を付した存在しないファイル名称を作成します
    /// </summary>
    /// <param name="directory">作成対象フォルダ</param>
    /// <param name="option">接頭辞に付与する文字列</param>
    /// <param name="digit">文字列に付与するランダム数値の仮数</param>
    /// <param name="extention">作成するファイル名称の拡張子</param>
    /// <returns>存在しないファイル名称、フルパスで返却</returns>
    public static string SynthesizeTemporaryFileName(string directory, string option, int digit, string extention)
    {
      string ret = string.Empty;
      // Digit counts below 5 skip the search and return the empty string.
      if (digit >= LOWERLIMITOFDIGIT)
      {
        long idxRandam = CustomRandom.GetRandom().Next();
        var randamMaxValue = (long)Math.Pow(10, (double)digit);

        // There are at most 10^digit tries and each index is visited once, so if every name is
        // taken the empty string comes back.
        for (long nTry = 0; nTry < randamMaxValue; nTry++)
        {
          idxRandam++;
          // The increment comes before the first check, then the value wraps. With digit 5 and
          // random 1234567, this gives 1234568 % 100000 = 34568, formatted "34568"; 99999 wraps to
          // 0, formatted "00000".
          idxRandam %= randamMaxValue;

          string strIndex = idxRandam.ToString("D" + digit.ToString());
      
          // No separator is inserted, so any dot must be part of extention.
          var newFileName = option + strIndex + extention;
          var newFilePath = Path.Combine(directory, newFileName);

          if (!File.Exists(newFilePath))
          {
            ret = newFilePath;
            break;
          }
        }
      }
      return ret;
    }

    internal static class CustomRandom
    {
      private static Random _random;

      /// <summary>
      /// The first call creates the Random and later calls reuse it.
      /// </summary>
      internal static Random GetRandom()
      {
        if (_random == null)
          _random = new Random();
        return _random;
      }
    }
  }
}
