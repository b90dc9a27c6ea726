namespace Miberia.Snow.Common.Dbt;

/// <summary>
/// Represents an unsupported EWI found in a file.
/// Contains information about the parent file where the issue was found, the line and column location
/// where the unsupported EWI occurred, and a description of the issue.
/// </summary>
/// <param name="ParentFile">The name or path of the file containing the unsupported EWI.</param>
/// <param name="Line">The line number where the unsupported EWI occurs in the file.</param>
/// <param name="Column">The column number where the unsupported EWI occurs in the file.</param>
/// <param name="Description">A description of the unsupported EWI.</param>
public readonly record struct DbtUnsupportedEwi(string ParentFile, int Line, int Column, string Description);
