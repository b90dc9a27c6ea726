using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testing.Seed.Utils;

internal static class TestCaseKey
{
    /// <summary>
    /// Values are joined with "|", and null becomes a NUL character, e.g. ["a", null, 3] gives
    /// "a|\0|3".
    /// </summary>
    public static string For(IEnumerable<object?> testCase) =>
        string.Join("|", testCase.Select(v => v?.ToString() ?? "\0"));
}
