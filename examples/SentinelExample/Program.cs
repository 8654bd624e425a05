using System;
using SentinelNET;

namespace SentinelExample;

/// <summary>
/// Asks the licence key whether it is present, its last error, its id and whether it takes an
/// update, then turns each "type keyType hwPlatform" triple of the command line into a KeyType
/// and back into text.
/// Usage: SentinelExample.exe V2C-TEXT [TYPE KEYTYPE HWPLATFORM]...
/// </summary>
internal static class Program {
	private static int Main(string[] args) {
		if (args.Length == 0 || (args.Length - 1) % 3 != 0) {
			Console.WriteLine("usage: SentinelExample.exe V2C-TEXT [TYPE KEYTYPE HWPLATFORM]...");
			return 2;
		}
		bool present = Sentinel.Present;
		Console.WriteLine("Present: " + present);
		Console.WriteLine("LastError: " + Sentinel.LastError);
		Console.WriteLine("KeyId: " + Sentinel.KeyId);
		Console.WriteLine("UpdateKey: " + Sentinel.UpdateKey(args[0]) + " (" + Sentinel.LastError + ")");
		for (int i = 1; i < args.Length; i += 3) {
			global::KeyType keyType = EnumStringizer.Parse(args[i], args[i + 1], args[i + 2]);
			Console.WriteLine($"{args[i]} {args[i + 1]} {args[i + 2]}: {keyType} = {EnumStringizer.ToText(keyType)}");
		}
		if (present) {
			Sentinel.Logout();
		}
		return present ? 0 : 1;
	}
}
