/*
 * Joins strings with a separator after dropping null and empty entries, so no doubled separators
 * appear.
 */
using System.Linq;

using Newtonsoft.Json;

namespace Zensatro.Shared.BelmeRel {
	/// <summary>
	/// 文字列操作関連の拡張メソッドを集めたクラス
	/// </summary>
	public static class StringUtility {

		/// <summary>
		/// NULL,EMPTYを除外してJOIN
		/// </summary>
		public static string JoinExceptNullEmpty(string separator, params string[] values) {
			return string.Join(separator, values.Where(s => !string.IsNullOrEmpty(s)));
		}
	}
}
