using System;

internal static partial class ResourceStrings
{
	/// <summary>
	/// Who called the string table first, one flag per kind of caller the static constructor tells apart.
	/// </summary>
	[Flags]
	private enum ModuleType
	{
		AssemblyResolverYields = 1,
		NullType = 2,
		DifferentAssemblyCaller = 4,
		NativeMethodCaller = 8
	}
}
