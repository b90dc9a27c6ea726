using System;

namespace Miberia.Snow.Common.Mapping
{
    /// <summary>
    /// Lines and columns are 1-based, and only '\n' breaks a line.
    /// </summary>
    public static class SourcePosition
    {
        public static (int Line, int Column) AtOffset(string source, int offset)
        {
            var line = 1;
            var column = 1;
            // The offset is clamped to the text. For example, offset 4 in "ab\ncd" gives (2, 2).
            for (int i = 0, n = Math.Clamp(offset, 0, source.Length); i < n; i++)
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
}
