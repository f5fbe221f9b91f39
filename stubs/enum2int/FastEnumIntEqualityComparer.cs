// Stand-in for the enum2int library: an equality comparer for enum keys that compares them as ints.
// The comparer is global (callers use it without the namespace); enum2int holds the
// conversion.
using System;
using System.Collections.Generic;
using enum2int;

namespace enum2int
{
	public static class EnumInt32<T> where T : struct
	{
		public static int ToInt(T value)
		{
			return Convert.ToInt32(value);
		}
	}
}

public class FastEnumIntEqualityComparer<T> : IEqualityComparer<T> where T : struct
{
	public bool Equals(T x, T y)
	{
		return EnumInt32<T>.ToInt(x) == EnumInt32<T>.ToInt(y);
	}

	public int GetHashCode(T obj)
	{
		return EnumInt32<T>.ToInt(obj);
	}
}
