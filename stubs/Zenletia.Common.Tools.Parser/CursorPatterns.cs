// Replaces the cursor tests of the maker's framework that hand-written rules chain in one condition
// (not in the first commit): cursor.λPattern(kind, out token), cursor.λOptional(out value, behaviour, Rule),
// cursor.λList<T>(Rule, separatorKind, out items, out separators), and BaseParser.Not.λIsFail(result).
// A rule written this way allocates a cursor on its fragment, chains the tests with &&, and on success
// reports its progress with cursor.SyncParent() (a sub-rule called last through MδForkFragment included).
using Zenletia.Parsers.Coco;

namespace Zenletia.Matchine.Runtime.Collections;

/// <summary>A rule a cursor test calls on the items after the cursor: null when it does not match.</summary>
public delegate TResult FragmentRule<TItem, TResult>(in Fragment<TItem> fragment);

/// <summary>What <see cref="CursorPatterns.λOptional"/> does with the cursor when the optional part is absent.</summary>
public enum OptionalInputBehavior
{
    /// <summary>The cursor stays where it was before the optional part.</summary>
    RestoreCursor,
}

public static class CursorPatterns
{
    /// <summary>
    /// Steps to the next token; true (with the token) when it is of kind <paramref name="kind"/>, else false
    /// and <paramref name="token"/> is null.
    /// </summary>
    public static bool λPattern(this ref CursorForFragment<Token> cursor, int kind, out Token token)
    {
        if (cursor.c.MoveNext() && cursor.c.Value is { } value && value.kind == kind)
        {
            token = value;
            return true;
        }
        token = null;
        return false;
    }

    /// <summary>
    /// Runs <paramref name="rule"/> on the items after the cursor; when it matches the cursor moves past what
    /// it consumed and <paramref name="value"/> is its result, else <paramref name="value"/> is null and the
    /// cursor stays. Always true: the part is optional.
    /// </summary>
    public static bool λOptional<TResult>(this ref CursorForFragment<Token> cursor, out TResult value, OptionalInputBehavior behavior, FragmentRule<Token, TResult> rule)
        where TResult : class
    {
        var fragment = cursor.c.CreateFragment();
        value = rule(in fragment);
        if (value is not null)
            cursor.c.Sync();
        return true;
    }

    /// <summary>
    /// One or more matches of <paramref name="rule"/> separated by tokens of kind <paramref name="separator"/>;
    /// the cursor moves past the last item. A separator not followed by an item is left unconsumed. False
    /// (nothing consumed) when not even one item matches.
    /// </summary>
    public static bool λList<TResult>(this ref CursorForFragment<Token> cursor, FragmentRule<Token, TResult> rule, int separator, out IList<TResult> items, out IList<Token> separators)
        where TResult : class
    {
        items = new List<TResult>();
        separators = new List<Token>();
        var fragment = cursor.c.CreateFragment();
        var item = rule(in fragment);
        if (item is null)
            return false;
        items.Add(item);
        cursor.c.Sync();
        while (true)
        {
            int before = cursor.c.RootIndex;
            if (!cursor.c.MoveNext() || cursor.c.Value is not { } sep || sep.kind != separator)
            {
                cursor.c.Reset(before);
                return true;
            }
            fragment = cursor.c.CreateFragment();
            item = rule(in fragment);
            if (item is null)
            {
                cursor.c.Reset(before);
                return true;
            }
            separators.Add(sep);
            items.Add(item);
            cursor.c.Sync();
        }
    }
}
