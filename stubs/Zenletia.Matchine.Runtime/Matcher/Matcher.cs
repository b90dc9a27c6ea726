// Replaces Zenletia.Matchine.Runtime.Matcher.RObjectType and AllocOps of the maker's framework (not in
// the first commit): the match-strategy tag the generated token tests pass, and the allocation of the
// start rule's cursor on a whole token sequence.
using Zenletia.Matchine.Runtime.Collections;

namespace Zenletia.Matchine.Runtime.Matcher;

/// <summary>
/// Tags a token test as a test of the token's kind (the generated code passes it as a type argument or a
/// default value; it carries no state).
/// </summary>
public class RObjectType
{
    public static readonly RObjectType Default = new RObjectType();
    public static readonly RObjectType Generic = new RObjectType();
    public static readonly RObjectType Unknown = new RObjectType();
    public static readonly RObjectType Empty = new RObjectType();
}

/// <summary>Tags a test of a value the rule computed (a semantic predicate) rather than of a token.</summary>
public class RStructType
{
    public static readonly RStructType Default = new RStructType();
}

/// <summary>Tests of values the rules compute (semantic predicates), in the shape of the token tests.</summary>
public static class MatchOps
{
    /// <summary>True when <paramref name="value"/> equals <paramref name="expected"/>.</summary>
    public static bool MλMatch<T, TR>(T value, T expected, object parser, TR type = default)
        => EqualityComparer<T>.Default.Equals(value, expected);

    /// <summary>Notes a failed test; returns false.</summary>
    public static bool MλFailed<T>(object parser, T value) => false;

    /// <summary>Notes a successful test; returns true.</summary>
    public static bool MλMatched<T>(object parser, T value) => true;

    // The form with the parser's type as the second type argument and the tag last
    // (MatchOps.MλMatch<bool, TParser>(value, true, this, default(RStructType))).
    public static bool MλMatch<T, TParser>(T value, T expected, TParser parser, RStructType type)
        => EqualityComparer<T>.Default.Equals(value, expected);

    public static bool MλFailed<TParser, T>(TParser parser, T value) => false;

    public static bool MλMatched<TParser, T>(TParser parser, T value) => true;
}

/// <summary>Allocation of cursors on token sequences.</summary>
public static class AllocOps
{
    /// <summary>
    /// Puts a cursor on all of <paramref name="items"/> into <paramref name="cursor"/> (a list is used as
    /// it is, other sequences are copied); true when there is one.
    /// </summary>
    public static bool MλAlloc<T>(IEnumerable<T> items, ref CursorForEnum<T> cursor)
    {
        if (items == null)
            return false;
        cursor.c = new Cursor<T>(items.ToFragment());
        return true;
    }

    public static bool MλIsFail<T>(T value) => value is null;
}
