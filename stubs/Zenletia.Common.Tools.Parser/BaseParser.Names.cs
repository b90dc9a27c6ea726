// Names the generated parsers use without a using directive that brings them in: inside a parser
// class, "FailTest.AnyTypeButStructMatch.MatcherOps", "AnyTypeButStructMatch.MatcherOps" and
// "Matcher.RObjectType"/"Matcher.AllocOps" are written with only "using Zenletia.Matchine.Runtime;" in
// scope. In the framework Zenletia.Matchine.Runtime.FailTest(.AnyTypeButStructMatch/.Nullable) and
// Zenletia.Matchine.Runtime.Matcher are namespaces (several hundred "using" directives name them), so a
// type of the same full name cannot exist; these nested types of BaseParser give the parser classes
// those names, forwarding to the runtime.
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using AnyTypeOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Zenletia.Common.Tools.Parser;

public abstract partial class BaseParser
{
    /// <summary>
    /// The failure tests (see Zenletia.Matchine.Runtime.FailTest). Parser files also alias the name
    /// FailTest to FailTest.AnyTypeButStructMatch or to its MatcherOps; inside a parser class this
    /// nested type stands for all three, so it also carries the tests and a MatcherOps of its own.
    /// </summary>
    public static class FailTest
    {
        public static bool MλIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
        public static bool λIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
        public static bool IsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
        public static void AddBinding<TList, TItem>(ref IList<TList> list, TItem item) where TItem : TList => Bindings.Add(ref list, item);
        public static void SetLength<T>(IList<T> list, int length) => Bindings.SetLength(list, length);

        public static class MatcherOps
        {
            public static bool MλIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
            public static bool λIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
            public static bool IsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
            public static void AddBinding<TList, TItem>(ref IList<TList> list, TItem item) where TItem : TList => Bindings.Add(ref list, item);
            public static void SetLength<T>(IList<T> list, int length) => Bindings.SetLength(list, length);
        }

        public static class AnyTypeButStructMatch
        {
            public static class MatcherOps
            {
                public static bool MλIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
                public static bool λIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
                public static bool IsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
                public static void AddBinding<TList, TItem>(ref IList<TList> list, TItem item) where TItem : TList => Bindings.Add(ref list, item);
                public static void SetLength<T>(IList<T> list, int length) => Bindings.SetLength(list, length);
            }
        }

        public static class Nullable
        {
            public static class MatcherOps
            {
                public static bool MλIsFail<T>(T? value) where T : struct => NullableOps.MλIsFail(value);
                public static bool λIsFail<T>(T? value) where T : struct => NullableOps.MλIsFail(value);
                public static bool IsFail<T>(T? value) where T : struct => NullableOps.MλIsFail(value);
                public static void AddBinding<TList, TItem>(ref IList<TList> list, TItem item) where TItem : TList => Bindings.Add(ref list, item);
                public static void SetLength<T>(IList<T> list, int length) => Bindings.SetLength(list, length);
            }
        }
    }

    /// <summary>The negated failure test hand-written rules chain in a condition: <c>Not.λIsFail(result)</c> is true when the rule matched.</summary>
    public static class Not
    {
        public static bool λIsFail<T>(T value) => !AnyTypeOps.MλIsFail(value);
    }

    /// <summary>The failure test for reference results (see Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch).</summary>
    public static class AnyTypeButStructMatch
    {
        public static class MatcherOps
        {
            public static bool MλIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
            public static bool λIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
            public static bool IsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
            public static void AddBinding<TList, TItem>(ref IList<TList> list, TItem item) where TItem : TList => Bindings.Add(ref list, item);
            public static void SetLength<T>(IList<T> list, int length) => Bindings.SetLength(list, length);
        }
    }

    /// <summary>The match tags and allocation (see Zenletia.Matchine.Runtime.Matcher).</summary>
    public static class Matcher
    {
        public sealed class RObjectType : Zenletia.Matchine.Runtime.Matcher.RObjectType
        {
            /// <summary>A tag for one token test (hand-written rules pass <c>Matcher.RObjectType.Create()</c>).</summary>
            public static RObjectType Create() => new RObjectType();
        }

        public static class AllocOps
        {
            public static bool MλAlloc<T>(IEnumerable<T> items, ref CursorForEnum<T> cursor)
                => Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc(items, ref cursor);

            public static bool MλIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
        }

        public static class MatcherOps
        {
            public static bool MλIsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
            public static bool IsFail<T>(T value) => AnyTypeOps.MλIsFail(value);
            public static void AddBinding<TList, TItem>(ref IList<TList> list, TItem item) where TItem : TList => Bindings.Add(ref list, item);
            public static void SetLength<T>(IList<T> list, int length) => Bindings.SetLength(list, length);
        }
    }
}
