/*
 * Extension helpers that replace a null array, list or string with an empty one, substitute a
 * default for a null or empty string, split only non-empty strings, and cut an array down to a
 * leading count.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zensatro.Shared.BelmeRel {
	/// <summary>
	/// 系の拡張メソッドを集めたクラス
	/// </summary>
	public static class ArrayUtility {
		/// <summary>
		/// 配列がnullならnullでない配列を返す
		/// </summary>
		public static T[] NullSafe<T>(this T[] self) {
			return self ?? new T[0];
		}

		/// <summary>
		/// リストがnullならnullでないリストを返す
		/// </summary>
		public static List<T> NullSafe<T>(this List<T> self) {
			return self ?? new List<T>();
		}

		/// <summary>
		/// 文字列がnullならnullでない文字列を返す
		/// </summary>
		public static string NullSafe(this string self) {
			return self ?? string.Empty;
		}

		/// <summary>
		/// 文字列が空だったらデフォルト値を返す
		/// </summary>
		public static string IfEmptyDefault(this string self, string defValue) {
			if (string.IsNullOrEmpty(self)) {
				return defValue;
			}
			else {
				return self;
			}
		}

		/// <summary>
		/// 文字列がnullまたは空だったら空の配列を返す
		/// </summary>
		public static string[] SplitWithEmptyCheck(this string self, params char[] separator) {
			return (self != null && self != string.Empty) ? self.Split(separator) : new string[0];
		}

		public static T[] TakeArray<T>(this T[] self, int count) {
			// Returns the same instance, null included, when no trimming is needed; only a longer
			// array is copied into a new array holding its first count items.
			if (self == null) return self;
			if (self.Length <= count) return self;
			return self.Take(count).ToArray();
		}
	}
}
