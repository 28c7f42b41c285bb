/*
 * Java-style collection, clock and integer helpers built on .NET types. Vector and Hashtable
 * expose Java method names over List and Dictionary, JavaSystem gives a millisecond clock, and
 * Integer wraps an int with value equality and parsing.
 */
using System.Collections.Generic;

namespace wrap
{
	/// <summary>
	/// java.util.Vector を真似してclass化
	/// </summary>
	public class Vector : List<object>
	{
		public Vector()
		{
		}

		public int size()
		{
			return Count;
		}

		public void addElement(object o)
		{
			Add(o);
		}

		public object elementAt(int index)
		{
			return this[index];
		}

		public void removeElementAt(int index)
		{
			RemoveAt(index);
		}

		public void removeAllElements()
		{
			Clear();
		}

		public object lastElement()
		{
			// On an empty Vector the index becomes -1, so the List indexer throws
			// ArgumentOutOfRangeException.
			return this[Count - 1];
		}
	}

	/// <summary>
	/// java.util.Hashtable を真似してclass化
	/// </summary>
	public class Hashtable : Dictionary<object, object>
	{
		public object get(object key)
		{
			object o;
			// Both a null key and a missing key give null rather than an exception, so a stored
			// null value looks the same as an absent key.
			return key != null && TryGetValue(key, out o) ? o : null;
		}

		public object put(object key, object value)
		{
			// Returns the previous value, or null if there was none; the indexer below still
			// throws ArgumentNullException for a null key.
			object old = get(key);
			this[key] = value;
			return old;
		}

		public object remove(object key)
		{
			// The old value is read first, because Remove only reports whether the key was found.
			object old = get(key);
			Remove(key);
			return old;
		}

		public bool containsKey(object key)
		{
			return key != null && ContainsKey(key);
		}

		public void clear()
		{
			Clear();
		}
	}

	/// <summary>
	/// java.lang.System を真似してclass化
	/// </summary>
	public class JavaSystem
	{
		// 起動時の時刻 + Unityの経過時間
		private static readonly long START_MILLIS = (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;

		public static long currentTimeMillisStatic()
		{
			// START_MILLIS is the Unix-epoch time in milliseconds when the class is initialised;
			// for example, 2.5 seconds since startup adds 2500.
			return START_MILLIS + (long)(UnityEngine.Time.realtimeSinceStartup * 1000f);
		}
	}

	/// <summary>
	/// java.lang.Integer を真似してclass化
	/// </summary>
	public class Integer
	{
		private int value;

		public Integer(int n)
		{
			value = n;
		}

		public int intValue()
		{
			return value;
		}

		public override bool Equals(object obj)
		{
			Integer i = obj as Integer;
			return i != null && i.value == value;
		}

		public override int GetHashCode()
		{
			// Equal values give equal hashes, matching Equals, so Integer works as a Hashtable
			// key.
			return value;
		}

		public override System.String ToString()
		{
			return value.ToString();
		}

		public static int parseInt(String s)
		{
			return int.Parse(s.ToString().Trim());
		}

		public static int parseInt(System.String s)
		{
			return int.Parse(s.Trim());
		}

		public static int parseInt(System.String s, int radix)
		{
			// Convert.ToInt32 accepts a radix of only 2, 8, 10 or 16; for example, "ff" with 16
			// gives 255.
			return System.Convert.ToInt32(s.Trim(), radix);
		}

		public static Integer valueOf(String s)
		{
			return new Integer(parseInt(s));
		}

		public static String toHexString(int i)
		{
			// Gives lowercase digits, and a negative number shows as its two's complement, so -1
			// gives "ffffffff".
			return new String(i.ToString("x"));
		}
	}
}
