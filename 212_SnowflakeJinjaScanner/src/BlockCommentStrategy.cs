using System.Collections.Generic;

namespace Snowflake.Jinja.Scanner;

/// <summary>
/// Block-comment substitution: replaces each supported <c>{% … %}</c>
/// statement with a placeholder inside a SQL block comment, so the analyzer
/// treats it as a no-op.
/// </summary>
internal sealed class BlockCommentStrategy : ISubstitutionStrategy
{
    /// <summary>Maximum number of statements this strategy will tokenize per file.</summary>
    public const int MaxPlaceholders = 9999;

    // Per-file sequential counter shared across all statement kinds.
    private int _index;

    /// <summary>
    /// Non-null when <see cref="MaxPlaceholders"/> was exceeded; callers
    /// surface this as an "input too large" diagnostic.
    /// </summary>
    public string? OverflowError { get; private set; }

    /// <summary>
    /// Claims a block only for a statement or comment kind. A false return lets the next strategy
    /// in the list try it, so returning true past the cap still stops the chain.
    /// </summary>
    public bool TryApply(
        JinjaBlock block,
        JinjaConstructKind kind,
        IReadOnlyList<JinjaToken> innerTokens,
        out string replacement,
        out JinjaMapEntry? entry)
    {
        replacement = string.Empty;
        entry = null;

        // Only statements and comments are in scope; a {{ expression }} never lands here.
        if (!TryMapKind(kind, out var marker))
        {
            return false;
        }

        // Past the cap further statements pass through untouched and the
        // analyzer reports the unprocessed file as too large.
        if (_index >= MaxPlaceholders)
        {
            // ??= keeps the first overflow message, so a file with many extra statements yields
            // one diagnostic.
            OverflowError ??= $"Too many block-comment Jinja constructs " +
                              $"(limit {MaxPlaceholders}).";
            // Returning true with the raw text leaves no map entry, so the output still rebuilds
            // the input, but the analyzer discards it.
            replacement = block.RawText;
            return true;
        }

        // Indexes start at 0 and run to 9998, so D4 always gives four digits, e.g. index 12
        // becomes __DBTJ_B_0012__.
        var placeholder = FormatPlaceholder(_index++);
        // Wrapping the placeholder in a SQL block comment lets the analyzer read the statement as
        // a no-op.
        replacement = "/* " + placeholder + " */";

        entry = new JinjaMapEntry
        {
            Placeholder = placeholder,
            Kind = marker,
            Original = block.RawText,
            Line = block.Line,
            Column = block.Column,
            SubstitutionKind = "block_comment"
        };
        return true;
    }

    /// <summary>
    /// <see cref="JinjaConstructKind"/> → map <c>kind</c> marker;
    /// <see cref="JinjaConstructKind.Var"/> and the expression family do not
    /// map to a statement kind.
    /// </summary>
    private static bool TryMapKind(JinjaConstructKind kind, out string marker)
    {
        // Keep this list in step with IsMigratableKind in JinjaAnalyzer. A kind added there but
        // not here passes through unmapped.
        switch (kind)
        {
            case JinjaConstructKind.Config: marker = "config"; return true;
            case JinjaConstructKind.If: marker = "if"; return true;
            case JinjaConstructKind.Elif: marker = "elif"; return true;
            case JinjaConstructKind.Else: marker = "else"; return true;
            case JinjaConstructKind.EndIf: marker = "endif"; return true;
            case JinjaConstructKind.Comment: marker = "comment"; return true;
            case JinjaConstructKind.Set: marker = "set"; return true;
            case JinjaConstructKind.For: marker = "for"; return true;
            case JinjaConstructKind.EndFor: marker = "endfor"; return true;
            default: marker = string.Empty; return false;
        }
    }

    /// <summary>
    /// Formats a block-comment placeholder: <c>__DBTJ_</c> + <c>B</c> +
    /// <c>_</c> + four-digit zero-padded index + <c>__</c>.
    /// </summary>
    private static string FormatPlaceholder(int index) =>
        $"__DBTJ_B_{index:D4}__";
}
