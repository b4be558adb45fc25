using System;
using System.Globalization;
using System.Linq;

namespace Zensatro.Shared.BelmeRel
{
  /// <summary>
  /// DateTime 拡張メソッド
  /// </summary>
  public static class DateTimeUtility
  {
    /// <summary>
    /// 取込み・収録で表示・記録する形式の日付文字列の解析を試行。 
    /// </summary>
    /// <param name="annoDomini">
    /// 日付文字列
    /// </param>
    /// <param name="dateTime">
    /// 解析に成功した場合は、取込み収録と日付規則が一致する値
    /// 解析に失敗した場合は、不確定な値。
    /// </param>
    /// <returns>解析結果</returns>
    public static bool TryParseAnnoDomini(string annoDomini, out DateTime dateTime)
    {
      // Throws on null input; splits off a fractional-seconds part if present.
      var pieces = annoDomini.Trim().Split('.');
      if (pieces.Length <= 1)
        return TryParseAnnoDominiNoMillisecond(annoDomini, out dateTime);

      // Pads or truncates the fraction to exactly seven digits so it matches fffffff; e.g. ".5"
      // becomes ".5000000" and ".12345678" becomes ".1234567".
      pieces[1] = (pieces[1] + "0000000").Substring(0, 7);

      // Month, day, hour, minute and second may be one or two digits; the result has local kind.
      return DateTime.TryParseExact(
        string.Join('.', pieces),
        "yyyy/M/d H:m:s.fffffff",
        CultureInfo.InvariantCulture,
        DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeLocal,
        out dateTime
        );
    }

    /// <summary>
    /// 取込み・収録で表示・記録する形式の日付文字列の解析を試行。 
    /// </summary>
    /// <param name="annoDomini">
    /// 日付文字列
    /// </param>
    /// <param name="dateTime">
    /// 解析に成功した場合は、取込み収録と日付規則が一致する値
    /// 解析に失敗した場合は、不確定な値。
    /// </param>
    /// <returns>解析結果</returns>
    static bool TryParseAnnoDominiNoMillisecond(string annoDomini, out DateTime dateTime)
    {
      return DateTime.TryParseExact(
        annoDomini,
        "yyyy/M/d H:m:s",
        CultureInfo.InvariantCulture,
        DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeLocal,
        out dateTime
        );
    }

    /// <summary>
    /// 取込み・収録で表示・記録する形式の日付文字列を解析。 
    /// </summary>
    /// <param name="annoDomini">
    /// 日付文字列
    /// </param>
    /// <returns>
    /// 解析に成功した場合は、取込み収録と日付規則が一致する値
    /// 解析に失敗した場合は、<see cref="DateTime.MinValue"/>
    /// </returns>
    public static DateTime ParseAnnoDomini(string annoDomini)
    {
      // On failure this returns default(DateTime), which equals DateTime.MinValue.
      return TryParseAnnoDomini(annoDomini, out var result) ? result : default(DateTime);
    }

    /// <summary>
    /// 波形ファイルのヘッダーが記録している形式の日付文字列の解析を試行。
    /// </summary>
    /// <param name="abbreviated">
    /// 日付文字列
    /// </param>
    /// <param name="dateTime">
    /// 解析に成功した場合は、収録波形ファイルのヘッダーと同じ印字規則を使用した値
    /// 解析に失敗した場合は、不確定な値。
    /// </param>
    /// <returns>解析結果</returns>
    public static bool TryParseAbbreviatedMonth(string abbreviated, out DateTime dateTime)
    {

      // Skips the first four characters, the day-of-week name and a space as written by
      // ToStringAbbreviatedMonth, so the day name is never checked; input shorter than four
      // characters throws.
      return DateTime.TryParseExact(
        abbreviated.AsSpan(4),
        "MMM d HH:mm:ss yyyy",
        CultureInfo.InvariantCulture,
        DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeLocal,
        out dateTime);
    }

    /// <summary>
    /// 波形ファイルのヘッダーが記録している形式の日付文字列を解析。
    /// </summary>
    /// <param name="abbreviated">
    /// 日付文字列
    /// </param>
    /// <returns>
    /// 解析に成功した場合は、収録波形ファイルのヘッダーと同じ印字規則を使用した値
    /// 解析に失敗した場合は、<see cref="DateTime.MinValue"/>
    /// </returns>
    public static DateTime ParseAbbreviatedMonth(string abbreviated)
    {
      return TryParseAbbreviatedMonth(abbreviated, out var result) ? result : default(DateTime);
    }

    /// <summary>
    /// 収録波形ファイルのヘッダーと同じ印字規則を使用して文字列に変換。
    /// </summary>
    /// <param name="dateTime">日付値</param>
    /// <returns>収録波形ファイルのヘッダーと同じ印字規則を使用した文字列</returns>
    public static string ToStringAbbreviatedMonth(this DateTime dateTime)
    {
      // Written with the invariant culture so English month and day names come out whatever the
      // current culture is.
      return dateTime.ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// <see cref="DateTime.ToString"/> 既定値は空白。
    /// </summary>
    /// <param name="dateTime">日付値</param>
    /// <returns>日付値が未初期化の場合は空白、未初期化でないなら <see cref="DateTime.ToString"/> の呼出結果。</returns>
    public static string ToStringIfDefaultEmpty(this DateTime dateTime)
    {
      // Only the exact default value counts as unset; DateTime.MinValue with any other Kind
      // compares equal too, because Kind is ignored.
      return dateTime == default(DateTime) ? string.Empty : dateTime.ToString();
    }

    /// <summary>
    /// <see cref="DateTime.ToString(string)"/> 既定値は空白。
    /// </summary>
    /// <param name="dateTime">日付値</param>
    /// <param name="format">形式書式</param>
    /// <returns>日付値が未初期化の場合は空白、未初期化でないなら <see cref="DateTime.ToString(string)"/> の呼出結果。</returns>
    public static string ToStringIfDefaultEmpty(this DateTime dateTime, string format)
    {
      return dateTime == default(DateTime) ? string.Empty : dateTime.ToString(format);
    }
  }

}
