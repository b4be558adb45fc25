using System;

namespace Zensatro.Shared.BelmeRel
{
  /// <summary>
  /// 自由度情報と文字列の変換
  /// </summary>
  public static class DofUtility
  {
    /// <summary>
    /// 自由度番号と方向値を文字列に変換
    /// </summary>
    public static string DofInformationToString(int dofNo, int dofDirection)
    {
      string ret = string.Empty;

      // Positive dofNo gives sign, number and axis, e.g. (12, -2) gives "-12Y"; direction 0 gives
      // just the number, e.g. "12".
      if ((dofNo > 0) && (Math.Abs(dofDirection) <= 3))
      {
        ret += DofDirectionToSignString(dofDirection);
        ret += dofNo.ToString();
        ret += DofDirectionToAxisString(dofDirection);
      }
      else if ((dofNo == 0) && (Math.Abs(dofDirection) <= 3) && (Math.Abs(dofDirection) > 0))
      {
        ret += DofDirectionToString(dofDirection);
      }
      else
      {
        ret = string.Empty;
      }

      return ret;
    }


    /// <summary>
    /// 方向値を文字列に変換
    /// </summary>
    /// <param name="dofDirection">
    /// 加速度ベクトルの方向値に対応する番号
    /// 0: -
    /// 1: +X
    /// 2: +Y
    /// 3: +Z
    /// -1: -X
    /// -2: -Y
    /// -3: -Z
    /// </param>
    /// <returns>
    /// 文字列での方向値
    /// </returns>
    public static string DofDirectionToString(int dofDirection)
    {
      string ret = string.Empty;

      // Direction 0 passes this check but produces an empty string, because both the sign and axis
      // helpers return empty for it.
      if (Math.Abs(dofDirection) <= 3)
      {
        ret += DofDirectionToSignString(dofDirection);
        ret += DofDirectionToAxisString(dofDirection);
      }
      else
      {
        ret = string.Empty;
      }

      return ret;
    }

    /// <summary>
    /// 方向値
    /// </summary>
    /// <param name="dofDirection">
    /// 加速度ベクトルの方向値に対応する番号
    /// 0: -
    /// 1: +X
    /// 2: +Y
    /// 3: +Z
    /// -1: -X
    /// -2: -Y
    /// -3: -Z
    /// </param>
    /// <returns>
    /// 文字列での方向値
    /// </returns>
    public static string DofDirectionToSignString(int dofDirection)
    {
      string ret = string.Empty;

      if (dofDirection < 0)
        ret = "-";
      else if (dofDirection > 0)
        ret = "+";

      return ret;
    }

    /// <summary>
    /// 方向値
    /// </summary>
    /// <param name="dofDirection">
    /// 加速度ベクトルの方向値に対応する番号
    /// 0: -
    /// 1: +X
    /// 2: +Y
    /// 3: +Z
    /// -1: -X
    /// -2: -Y
    /// -3: -Z
    /// </param>
    /// <returns>
    /// 文字列での方向値
    /// </returns>
    public static string DofDirectionToAxisString(int dofDirection)
    {
      string ret = string.Empty;

      switch (Math.Abs(dofDirection))
      {
        case 1:
          ret = "X";
          break;
        case 2:
          ret = "Y";
          break;
        case 3:
          ret = "Z";
          break;
        default:
          ret = string.Empty;
          break;
      }

      return ret;
    }

    /// <summary>
    /// 加速度方向文字列から方向値に戻す
    /// </summary>
    /// <param name="direction">加速度方向文字列</param>
    /// <returns>
    /// 方向値
    /// </returns>
    public static int DofDirectionToInt(string direction)
    {
      int ret = 0;

      // Trailing NUL characters are stripped, so names read from fixed-width fields still match;
      // "+X" and "X" both map to 1.
      var temp = ArrayUtility.NullSafe(direction).TrimEnd('\0').ToUpper();
      ret = temp switch
      {
        "X" => 1,
        "Y" => 2,
        "Z" => 3,
        "+X" => 1,
        "+Y" => 2,
        "+Z" => 3,
        "-X" => -1,
        "-Y" => -2,
        "-Z" => -3,
        _ => 0,
      };

      return ret;
    }
  }
}
