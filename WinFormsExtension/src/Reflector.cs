/*
 * Creates a T through a non-public instance constructor that matches the arguments, looking the
 * type up by full name in its own assembly.
 */
using System.Reflection;

namespace WinFormsExtension;
public static class Reflector {
	public static T CreateInstance<T>(params object[] args) {
		Type type = typeof(T);
		#pragma warning disable CS8603
		return (T)type.Assembly.CreateInstance(
			type.FullName, false,
			BindingFlags.Instance | BindingFlags.NonPublic, null, args, null, null);
		#pragma warning restore
	}
}
