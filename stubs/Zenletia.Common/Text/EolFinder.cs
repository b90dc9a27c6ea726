// Replaces Miberia.Common.Text.EolFinder (not in the first commit): finds line ends in source text, for
// the characters a language counts as line ends. Callers name it Miberia.Common.Text.EolFinder (and
// "Common.Text.EolFinder" from within Miberia.* namespaces); it is declared here, in the framework,
// because LanguageServices.CreateEolFinder returns it.
namespace Miberia.Common.Text;

/// <summary>Finds line ends.</summary>
public class EolFinder
{
    private readonly bool checkForCrLf;
    private readonly bool skipEols;
    private readonly char[] eolChars;

    /// <param name="checkForCrLf">CR followed by LF counts as one line end.</param>
    /// <param name="skipEols">A run of line ends found by <see cref="FindEol"/> is skipped whole.</param>
    /// <param name="eolChars">The characters that end a line.</param>
    public EolFinder(bool checkForCrLf, bool skipEols, params char[] eolChars)
    {
        this.checkForCrLf = checkForCrLf;
        this.skipEols = skipEols;
        this.eolChars = eolChars ?? Array.Empty<char>();
    }

    public IReadOnlyList<char> EolChars => eolChars;

    public bool IsEol(char c) => Array.IndexOf(eolChars, c) >= 0;

    private IndexOfAny searcher;

    /// <summary>A searcher for the line-end characters (extend it with <see cref="IndexOfAny.Add"/>).</summary>
    public IndexOfAny Searcher => searcher ??= IndexOfAny.Create(eolChars);

    /// <summary>
    /// The position of the first line end at or after <paramref name="start"/> (-1 when none), and in
    /// <paramref name="length"/> the length of the line end (2 for CR LF, more for a skipped run).
    /// </summary>
    public int FindEol(string text, int start, out int length)
    {
        length = 0;
        for (int i = start; i < text.Length; i++)
        {
            if (!IsEol(text[i]))
                continue;
            int end = i + 1;
            if (checkForCrLf && text[i] == '\r' && end < text.Length && text[end] == '\n')
                end++;
            if (skipEols)
                while (end < text.Length && IsEol(text[end]))
                    end++;
            length = end - i;
            return i;
        }
        return -1;
    }

    /// <summary>The position of the first line end in <paramref name="text"/> (-1 when none); the
    /// form callers use (<c>Search(name, out _) &lt; 0</c> = single line).</summary>
    public int Search(string text, out int length) => FindEol(text ?? string.Empty, 0, out length);

    /// <summary>The lines of <paramref name="text"/>, without their line ends.</summary>
    public IEnumerable<string> SplitLines(string text)
    {
        int pos = 0;
        while (pos <= text.Length)
        {
            int eol = FindEol(text, pos, out int len);
            if (eol < 0)
            {
                yield return text.Substring(pos);
                yield break;
            }
            yield return text.Substring(pos, eol - pos);
            pos = eol + len;
        }
    }
}
