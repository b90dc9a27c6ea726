// Replaces IndexOfAny of the maker's framework (not in the first commit): a searcher for the first of a
// set of characters in a string, which can be extended with more characters (EolFinder.Searcher.Add('"')).
// Written from its caller (109 JSSimpleLiteral: Create, Add, Search).
namespace Miberia.Common.Text;

/// <summary>Finds the first occurrence of any of a set of characters.</summary>
public sealed class IndexOfAny
{
    private readonly char[] chars;

    private IndexOfAny(char[] chars) => this.chars = chars;

    /// <summary>A searcher for <paramref name="chars"/>.</summary>
    public static IndexOfAny Create(params char[] chars) => new IndexOfAny((char[])(chars ?? Array.Empty<char>()).Clone());

    /// <summary>A new searcher for this one's characters and <paramref name="more"/> (this one is unchanged).</summary>
    public IndexOfAny Add(params char[] more) => new IndexOfAny(chars.Concat(more ?? Array.Empty<char>()).Distinct().ToArray());

    /// <summary>The characters searched for.</summary>
    public IReadOnlyList<char> Chars => chars;

    /// <summary>The position of the first of the characters in <paramref name="text"/> at or after <paramref name="start"/>; -1 when none.</summary>
    public int Search(string text, int start = 0)
        => text == null || start >= text.Length ? -1 : text.IndexOfAny(chars, start);
}
