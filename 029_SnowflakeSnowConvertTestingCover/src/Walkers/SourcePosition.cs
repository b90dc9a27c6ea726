using System;

namespace Snowflake.SnowConvert.Testing.Coverage.Walkers;

/// <summary>
/// Source position queries.
/// </summary>
internal static class SourcePosition
{
    /// <summary>1-based (line, column) at a 0-based source offset.</summary>
    public static (int Line, int Column) AtOffset(string source, int offset)
    {
        var line = 1;
        var column = 1;
        // The offset is clamped, so an out-of-range offset gives the position at the start or end
        // of the source. Only '\n' ends a line, so a '\r' counts as one column.
        int end = Math.Clamp(offset, 0, source.Length);
        for (var i = 0; i < end; i++)
        {
            if (source[i] == '\n')
            {
                line++;
                column = 1;
            }
            else
            {
                column++;
            }
        }

        return (line, column);
    }
}
