// Replaces the failure tests of the maker's framework Zenletia.Matchine.Runtime.FailTest.* (not in the
// first commit). A generated rule returns its node, or null when it does not match; rules that return a
// value type return it as nullable. The namespace says which test applies:
// FailTest.AnyTypeButStructMatch.MatcherOps for reference results (fail = null) and
// FailTest.Nullable.MatcherOps for nullable value results (fail = no value). The binding operations
// (AddBinding, SetLength) are only in Zenletia.Matchine.Runtime.MatcherOps: generated files import both
// classes with "using static" and call AddBinding unqualified. The extension form (x.MλIsFail()) is in
// Zenletia.Matchine.Runtime.Collections, which every parser file imports.
using Zenletia.Matchine.Runtime.Collections;

namespace Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch
{
    public static class MatcherOps
    {
        /// <summary>True when <paramref name="value"/> is no match (null).</summary>
        public static bool MλIsFail<T>(T value) => value is null;

        public static bool λIsFail<T>(T value) => value is null;

        public static bool IsFail<T>(T value) => value is null;

    }
}

namespace Zenletia.Matchine.Runtime.FailTest.Nullable
{
    public static class MatcherOps
    {
        /// <summary>True when <paramref name="value"/> is no match (no value).</summary>
        public static bool MλIsFail<T>(T? value) where T : struct => !value.HasValue;

        public static bool λIsFail<T>(T? value) where T : struct => !value.HasValue;

        public static bool IsFail<T>(T? value) where T : struct => !value.HasValue;
    }
}
