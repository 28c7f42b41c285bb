/*
 * Puts reflection queries behind one interface: assignability checks, enum and value-type checks,
 * and lookup of a property, method or field by name.
 */
using System;
using System.Reflection;

namespace WellFired.Shared.PlatformSpecific
{
	public interface IReflectionHelper
	{
		bool IsAssignableFrom(Type first, Type second);
		bool IsEnum(Type type);
		
		PropertyInfo GetProperty(Type type, string name);
		MethodInfo GetMethod(Type type, string name);
		FieldInfo GetField(Type type, string name);
		
		bool IsValueType(Type type);
	}
}
