using System;
using System.Collections.Generic;

namespace Snowflake.Jinja.Scanner;

/// <summary>
/// Identifier-placeholder substitution: rewrites the supported expression
/// forms to SQL identifiers the analyzer can still parse.
/// </summary>
internal sealed class IdentifierPlaceholderStrategy : ISubstitutionStrategy
{
    /// <summary>Maximum placeholders allowed per distinct kind, per file.</summary>
    public const int MaxPlaceholdersPerKind = 9999;

    // Fully read only by the standalone-expression check; everything else
    // works from the block and its tokens.
    private readonly string _fullText;

    // Sequential per-file counters, one per placeholder kind.
    private int _refIndex;
    private int _sourceIndex;
    private int _varIndex;

    public IdentifierPlaceholderStrategy(string fullText)
    {
        _fullText = fullText;
    }

    /// <summary>
    /// Non-null when a per-kind counter would exceed
    /// <see cref="MaxPlaceholdersPerKind"/>; callers surface this as an
    /// "input too large" diagnostic.
    /// </summary>
    public string? OverflowError { get; private set; }

    /// <summary>
    /// This strategy is first in the analyzer's list, so it sees every block before the comment
    /// strategy does.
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

        switch (kind)
        {
            case JinjaConstructKind.Ref:
            {
                // Over the per-kind cap the construct passes through
                // untouched and the analyzer reports the file as too large.
                if (_refIndex >= MaxPlaceholdersPerKind)
                {
                    // Each kind keeps its own counter, but only the first overflow message of any
                    // kind is kept.
                    OverflowError ??= $"Too many ref() calls (limit {MaxPlaceholdersPerKind}).";
                    replacement = block.RawText;
                    return true;
                }
                // Ref, source and var placeholders have separate index spaces, so __DBTJ_R_0000__
                // and __DBTJ_V_0000__ can both appear in one file.
                var placeholder = FormatPlaceholder("R", _refIndex++);
                replacement = placeholder;
                entry = new JinjaMapEntry
                {
                    Placeholder = placeholder,
                    Kind = "ref",
                    Original = block.RawText,
                    Line = block.Line,
                    Column = block.Column,
                    SubstitutionKind = "identifier"
                };
                return true;
            }

            case JinjaConstructKind.Source:
            {
                if (_sourceIndex >= MaxPlaceholdersPerKind)
                {
                    OverflowError ??= $"Too many source() calls (limit {MaxPlaceholdersPerKind}).";
                    replacement = block.RawText;
                    return true;
                }
                var placeholder = FormatPlaceholder("S", _sourceIndex++);
                replacement = placeholder;
                entry = new JinjaMapEntry
                {
                    Placeholder = placeholder,
                    Kind = "source",
                    Original = block.RawText,
                    Line = block.Line,
                    Column = block.Column,
                    SubstitutionKind = "identifier"
                };
                return true;
            }

            // Plain expressions and the unsupported expression family share
            // the V index space.
            case JinjaConstructKind.Var:
            // These expression kinds share the V counter and the map kind "var", so their
            // originals are told apart only by the Original text.
            case JinjaConstructKind.UnsupportedExpression:
            case JinjaConstructKind.This:
            case JinjaConstructKind.Target:
            case JinjaConstructKind.Adapter:
            {
                if (_varIndex >= MaxPlaceholdersPerKind)
                {
                    // The doubled braces in the interpolated string print a literal "{ expression
                    // }".
                    OverflowError ??= $"Too many {{ expression }} calls (limit {MaxPlaceholdersPerKind}).";
                    replacement = block.RawText;
                    return true;
                }
                var placeholder = FormatPlaceholder("V", _varIndex++);
                // An unsupported expression rides the V placeholder, except
                // when it stands alone on its line, where a bare identifier
                // would break parenthesized bodies downstream.
                if (kind == JinjaConstructKind.UnsupportedExpression && IsStandaloneLine(block))
                {
                    // The index is used up before this choice, so both replacement forms count
                    // against the same V limit.
                    replacement = "(SELECT NULL AS " + placeholder + ")";
                }
                else
                {
                    replacement = placeholder;
                }
                entry = new JinjaMapEntry
                {
                    Placeholder = placeholder,
                    Kind = "var",
                    Original = block.RawText,
                    Line = block.Line,
                    Column = block.Column,
                    SubstitutionKind = "identifier"
                };
                return true;
            }

            // A false return hands statements and comments on to the block-comment strategy.
            default:
                return false;
        }
    }

    /// <summary>
    /// True when the block is the only content of its line: everything
    /// before it back to the previous newline, and everything after it up to
    /// the next newline, is whitespace.
    /// </summary>
    private bool IsStandaloneLine(JinjaBlock block)
    {
        var start = block.Position;
        // LastIndexOf searches backward from start - 1. When there is no newline it returns -1,
        // and +1 turns that into 0, the start of the text. When start is 0 the search begins at
        // index 0.
        var prevNewline = _fullText.LastIndexOf('\n', start > 0 ? start - 1 : 0) + 1;
        // With no following newline, the line runs to the end of the text.
        var nextNewline = _fullText.IndexOf('\n', start + block.RawText.Length);
        if (nextNewline < 0)
        {
            nextNewline = _fullText.Length;
        }

        // Only spaces, tabs or CRs may share the line. A CR before the LF of a CRLF pair counts as
        // whitespace, so CRLF files still match.
        var before = _fullText[prevNewline..start];
        var after = _fullText[(start + block.RawText.Length)..nextNewline];
        return string.IsNullOrWhiteSpace(before) && string.IsNullOrWhiteSpace(after);
    }

    /// <summary>
    /// Formats a placeholder of the given kind letter:
    /// <c>__DBTJ_</c> + <paramref name="kindChar"/> + <c>_</c> + four-digit
    /// zero-padded index + <c>__</c>.
    /// </summary>
    private static string FormatPlaceholder(string kindChar, int index) =>
        $"__DBTJ_{kindChar}_{index:D4}__";
}
