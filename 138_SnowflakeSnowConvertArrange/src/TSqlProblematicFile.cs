namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// An item that could not be arranged and is too large and unsafe to parse as T-SQL (see
/// <see cref="TSqlOutputWriter.Quarantine"/>). Moved into <c>unarranged_files/problematic/</c> so
/// the conversion does not pick it up, and reported as a problematic file.
/// </summary>
/// <param name="Source">The path of the file relative to the input directory.</param>
/// <param name="LineCount">The number of lines of the file.</param>
/// <param name="WrittenAs">The path of the moved file, relative to the output directory.</param>
public sealed record TSqlProblematicFile(string Source, int LineCount, string WrittenAs);
