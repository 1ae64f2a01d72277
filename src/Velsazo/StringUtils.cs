/*
 * String helpers for capitalizing a first character and parsing names into enum values.
 */
using System;

namespace Velsazo {
  public class StringUtils {
    public static string Capitalize(string s) {
      if (string.IsNullOrEmpty(s)) return string.Empty;
      return char.ToUpper(s[0]) + s.Substring(1);
    }

    public static T ToEnum<T>(string name) {
      try {
        return (T)Enum.Parse(typeof(T), name);
      }
      catch (Exception e) {
        // Parse failures are rethrown naming the value and enum type, with the original kept as
        // inner exception.
        throw new Exception(string.Format("No such enum {0} found in {1}",
            name, typeof(T).Name), e);
      }
    }
  }
}
