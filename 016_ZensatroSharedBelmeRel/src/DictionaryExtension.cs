/*
 * Returns the value under key, or defaultValue when the dictionary is null or has no such key.
 */
using System.Collections.Generic;

namespace Zensatro.Shared.BelmeRel
{
  public static class DictionaryExtension
  {
    public static TValue TryGetValueEx<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue defaultValue)
    {
      TValue value = defaultValue;
      if (source != null && source.ContainsKey(key))
        value = source[key];
      return value;
    }
  }
}
