namespace Snowflake.SnowConvert.Testing.Coverage.Walkers;

/// <summary>
/// A node's original offset, its start and end position and its trimmed original statement text.
/// </summary>
internal readonly record struct NodeSpan(int Offset, int StartLine, int StartColumn, int EndLine, int EndColumn, string? Text);
