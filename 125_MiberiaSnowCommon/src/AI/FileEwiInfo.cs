namespace Miberia.Snow.Common.AI;

/// <summary>
/// Holds the set of EWI codes and total line count for a single source file.
/// </summary>
public readonly record struct FileEwiInfo(HashSet<string> EwiCodes, int LineCount);
