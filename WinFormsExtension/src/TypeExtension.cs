/*
 * True when a type equals a given class or derives from it; implemented interfaces don't count.
 */
namespace WinFormsExtension;

public static class TypeExtension {
	public static bool IsKindOf(this Type potentialDescendant, Type potentialBase) {
		return potentialDescendant.IsSubclassOf(potentialBase) ||
			potentialDescendant == potentialBase;
	}
}
