/*
 * A mutable string object with Java-style method names, wrapping a System.String that is never
 * null: every constructor and set turns null into an empty string. Instances are passed by
 * reference, so set or clear changes the text for every holder. Implicit conversions let it mix
 * with System.String, keeping null as null.
 */
namespace wrap
{
	/// <summary>
	/// java.lang.String を真似してclass化 (書き換えできる文字列)
	/// </summary>
	public class String
	{
		public static readonly System.String Empty = System.String.Empty;

		private System.String value;

		public String()
		{
			value = System.String.Empty;
		}

		public String(System.String s)
		{
			value = s ?? System.String.Empty;
		}

		public String(String s)
		{
			value = s == null ? System.String.Empty : s.value;
		}

		public String(char[] chars)
		{
			// A null array also gives an empty string, because new System.String((char[])null)
			// returns an empty string.
			value = new System.String(chars);
		}

		public int length
		{
			get { return value.Length; }
		}

		public int Length()
		{
			return value.Length;
		}

		public System.String getstring()
		{
			return value;
		}

		public void set(System.String s)
		{
			value = s ?? System.String.Empty;
		}

		public void set(String s)
		{
			value = s == null ? System.String.Empty : s.value;
		}

		public void clear()
		{
			value = System.String.Empty;
		}

		public char charAt(int index)
		{
			return value[index];
		}

		public String substring(int begin)
		{
			return new String(value.Substring(begin));
		}

		public String substring(int begin, int end)
		{
			// The end index is exclusive, as in Java: substring(1, 3) of "abcd" takes length 2 and
			// gives "bc".
			return new String(value.Substring(begin, end - begin));
		}

		public int indexOf(System.String s)
		{
			// Searches pass Ordinal so that characters are compared exactly and results don't
			// depend on the current culture.
			return value.IndexOf(s, System.StringComparison.Ordinal);
		}

		public int indexOf(String s)
		{
			return indexOf(s.value);
		}

		public int indexOf(char c)
		{
			return value.IndexOf(c);
		}

		public int indexOf(char c, int from)
		{
			return value.IndexOf(c, from);
		}

		public int indexOf(System.String s, int from)
		{
			return value.IndexOf(s, from, System.StringComparison.Ordinal);
		}

		public int lastIndexOf(System.String s)
		{
			return value.LastIndexOf(s, System.StringComparison.Ordinal);
		}

		public int lastIndexOf(String s)
		{
			return lastIndexOf(s.value);
		}

		public int lastIndexOf(char c)
		{
			return value.LastIndexOf(c);
		}

		public bool startsWith(System.String s)
		{
			return value.StartsWith(s, System.StringComparison.Ordinal);
		}

		public bool startsWith(String s)
		{
			return startsWith(s.value);
		}

		/// <summary>
		/// The lowercase equals forwards to Equals, which matches either a wrap.String or a
		/// System.String with the same text.
		/// </summary>
		public bool equals(object o)
		{
			return Equals(o);
		}

		public int compareTo(String s)
		{
			// The order follows character codes: "B" sorts before "a" because 66 < 97.
			return System.String.CompareOrdinal(value, s.value);
		}

		public String Replace(System.String oldValue, System.String newValue)
		{
			return new String(value.Replace(oldValue, newValue));
		}

		public static implicit operator String(System.String s)
		{
			return s == null ? null : new String(s);
		}

		public static implicit operator System.String(String s)
		{
			return s == null ? null : s.value;
		}

		public static String operator +(String a, String b)
		{
			// A null operand counts as empty, and the result is always a new object.
			return new String((a == null ? "" : a.value) + (b == null ? "" : b.value));
		}

		public static String operator +(String a, char c)
		{
			return new String((a == null ? "" : a.value) + c);
		}

		public static String operator +(String a, object o)
		{
			return new String((a == null ? "" : a.value) + o);
		}

		public static bool IsNullOrEmpty(String s)
		{
			return s == null || s.value.Length == 0;
		}

		public static System.String Format(System.String format, params object[] args)
		{
			return System.String.Format(format, args);
		}

		public override bool Equals(object o)
		{
			String s = o as String;
			if (s != null) return s.value == value;
			System.String str = o as System.String;
			return str != null && str == value;
		}

		public override int GetHashCode()
		{
			// Hashes the text, so two instances with equal text hash the same, which keeps it
			// consistent with Equals.
			return value.GetHashCode();
		}

		public override System.String ToString()
		{
			return value;
		}
	}
}
