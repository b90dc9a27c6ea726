// Part of the Readme namespace written from its callers (see TotalValueInformation.cs).
using System.Text.RegularExpressions;
using Markdig.Helpers;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;

namespace Miberia.Snow.Assessment.Readme;

/// <summary>Changes the text of paragraphs of the README template.</summary>
public static partial class MarkdownParagraphModifier
{
    /// <summary>
    /// Writes <paramref name="value"/> in place of the placeholder (an @name word, such as
    /// "@effortSaved") that the first emphasis of <paramref name="paragraph"/> holds; the rest of the
    /// emphasis text stays. Nothing changes when the paragraph has no emphasis.
    /// </summary>
    public static void UpdateParagraphEmphasis(this ParagraphBlock paragraph, string value)
    {
        var emphasis = paragraph?.Inline?.Descendants<EmphasisInline>().FirstOrDefault();
        if (emphasis == null)
        {
            return;
        }

        foreach (var literal in emphasis.Descendants<LiteralInline>())
        {
            var text = literal.Content.ToString();
            var replaced = Placeholder().Replace(text, value ?? string.Empty);
            if (text != replaced)
            {
                literal.Content = new StringSlice(replaced);
            }
        }
    }

    [GeneratedRegex(@"@\w+")]
    private static partial Regex Placeholder();
}
