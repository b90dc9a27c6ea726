using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Snowflake.Jinja.Scanner;

/// <summary>
/// Analysis-only entry point: classifies every Jinja block in a file and
/// never rewrites it, returning diagnostics, constructs, and the tokenized
/// text as one value.
/// </summary>
public static class JinjaAnalyzer
{
    /// <summary>
    /// Analyzes <paramref name="text"/>. <paramref name="filePath"/> is used
    /// only to enrich diagnostics; an empty input is valid and migratable.
    /// </summary>
    public static JinjaScanResult Analyze(string text, string filePath = "")
    {
        // A null input is treated as empty. Empty text yields no blocks and no diagnostics, so it
        // counts as migratable.
        var input = text ?? string.Empty;
        var diagnostics = new List<string>();
        var constructs = new List<JinjaConstruct>();

        // A file that already carries the reserved placeholder prefix may
        // already have been processed; analyzing it again is unsafe.
        if (input.Contains("__DBTJ_", StringComparison.Ordinal))
        {
            diagnostics.Add(
                $"Input '{filePath}' contains the reserved placeholder prefix "
                + $"'__DBTJ_'.");
        }

        var mapEntries = new List<JinjaMapEntry>();
        // Sized to the input length because the output usually stays close to the input size.
        var tokenized = new StringBuilder(input.Length);

        // The identifier strategy needs the full text for its standalone
        // checks; the other two read only the block.
        var identifierStrategy = new IdentifierPlaceholderStrategy(input);
        var commentStrategy = new BlockCommentStrategy();
        var passThroughStrategy = new PassThroughStrategy();

        // The placeholder strategies above are stateful: their counters
        // mirror how the substituted text is rebuilt below.
        ISubstitutionStrategy[] strategies =
        {
            identifierStrategy,
            commentStrategy,
            passThroughStrategy
        };

        foreach (var block in JinjaBlockSplitter.Split(input))
        {
            // An unclosed block still goes through classification below. The diagnostic alone
            // makes the whole file non-migratable.
            if (block.IsUnclosed)
            {
                diagnostics.Add(UnclosedMessage(block, filePath));
            }

            switch (block.Kind)
            {
                case JinjaBlockKind.Text:
                case JinjaBlockKind.RawBody:
                    // Text and raw bodies pass through verbatim.
                    tokenized.Append(block.RawText);
                    break;

                case JinjaBlockKind.Expression:
                case JinjaBlockKind.Statement:
                    HandleDelimited(block, strategies, constructs, mapEntries, tokenized);
                    break;

                case JinjaBlockKind.Comment:
                    // A comment is recorded with an explicit kind and no tokenizing, because its
                    // body is free text.
                    constructs.Add(new JinjaConstruct(
                        JinjaConstructKind.Comment,
                        block.RawText,
                        block.InnerText.Trim(),
                        block.Position,
                        block.Line,
                        block.Column,
                        MakeSnippet(block.RawText)));
                    // A comment carries no parseable content, so it reaches
                    // the strategies as an empty token list.
                    DispatchSubstitution(
                        block,
                        JinjaConstructKind.Comment,
                        Array.Empty<JinjaToken>(),
                        strategies,
                        mapEntries, tokenized);
                    break;
            }
        }

        // A placeholder strategy overflowed: the tokenized output is
        // incomplete, so fall back to the original text.
        if (identifierStrategy.OverflowError != null)
        {
            diagnostics.Add(identifierStrategy.OverflowError);
        }
        if (commentStrategy.OverflowError != null)
        {
            diagnostics.Add(commentStrategy.OverflowError);
        }

        // Any diagnostic from any source, whether prefix, unclosed or overflow, lands here and
        // blocks migration.
        string? diagWhenTooLarge = diagnostics.Count == 0 ? null : string.Join("; ", diagnostics);

        // All three checks must pass. Any single failure returns the untouched input and an empty
        // map, never partial output.
        var migratable = diagWhenTooLarge == null
                         && constructs.All(c => IsMigratableKind(c.Kind))
                         && IfBalanceOk(constructs);

        var tokenizedText = migratable ? tokenized.ToString() : input;
        var finalMap = migratable ? mapEntries : new List<JinjaMapEntry>();

        return new JinjaScanResult(migratable, constructs, tokenizedText, finalMap, diagWhenTooLarge);
    }

    // ------------------------------------------------------------------
    // Inner classification + substitution dispatch
    // ------------------------------------------------------------------

    private static void HandleDelimited(
        JinjaBlock block,
        ISubstitutionStrategy[] strategies,
        List<JinjaConstruct> constructs,
        List<JinjaMapEntry> mapEntries,
        StringBuilder tokenized)
    {
        // Tokenize the inner text and drop whitespace, which the classifiers
        // and comparisons don't use.
        var tokens = JinjaBlockTokenizer.TokenizeInner(block).ToList();
        // The tokens without whitespace are also the list that strategies receive as innerTokens.
        var nonWs = tokens.Where(t => t.Kind != JinjaTokenKind.Whitespace).ToList();

        var kind = block.Kind == JinjaBlockKind.Expression
            ? JinjaInnerClassifier.ClassifyExpression(nonWs)
            : JinjaInnerClassifier.ClassifyStatement(nonWs);

        constructs.Add(new JinjaConstruct(
            kind,
            block.RawText,
            block.InnerText.Trim(),
            block.Position,
            block.Line,
            block.Column,
            MakeSnippet(block.RawText)));

        DispatchSubstitution(block, kind, nonWs, strategies, mapEntries, tokenized);
    }

    private static void DispatchSubstitution(
        JinjaBlock block,
        JinjaConstructKind kind,
        IReadOnlyList<JinjaToken> innerNonWs,
        ISubstitutionStrategy[] strategies,
        List<JinjaMapEntry> mapEntries,
        StringBuilder tokenized)
    {
        foreach (var s in strategies)
        {
            if (s.TryApply(block, kind, innerNonWs, out var repl, out var entry))
            {
                tokenized.Append(repl);
                // A strategy can claim a block without producing an entry, as happens past a cap,
                // so no map entry is added.
                if (entry != null)
                {
                    mapEntries.Add(entry);
                }
                return;
            }
        }

        // No strategy claimed the block: keep it verbatim.
        tokenized.Append(block.RawText);
    }

    // ------------------------------------------------------------------
    // Migratability + If balance
    // ------------------------------------------------------------------

    private static bool IsMigratableKind(JinjaConstructKind kind) =>
        kind == JinjaConstructKind.Ref
            || kind == JinjaConstructKind.Source
            || kind == JinjaConstructKind.Config
            || kind == JinjaConstructKind.If
            || kind == JinjaConstructKind.Elif
            || kind == JinjaConstructKind.Else
            || kind == JinjaConstructKind.EndIf
            || kind == JinjaConstructKind.Comment
            || kind == JinjaConstructKind.Set
            || kind == JinjaConstructKind.For
            || kind == JinjaConstructKind.EndFor
            || kind == JinjaConstructKind.Var
            || kind == JinjaConstructKind.This
            || kind == JinjaConstructKind.Target
            || kind == JinjaConstructKind.Adapter
            || kind == JinjaConstructKind.UnsupportedExpression;

    /// <summary>
    /// Walks the construct list and confirms every Elif/Else sits inside an
    /// open If, no EndIf closes more than was opened, and the depth returns
    /// to zero at the end.
    /// </summary>
    private static bool IfBalanceOk(List<JinjaConstruct> constructs)
    {
        // Depth counts open If blocks. For example, if/if/endif/else/endif passes, but an else
        // before any if fails at once.
        var depth = 0;
        foreach (var c in constructs)
        {
            if (c.Kind == JinjaConstructKind.If)
            {
                depth++;
            }
            else if (c.Kind == JinjaConstructKind.Elif || c.Kind == JinjaConstructKind.Else)
            {
                if (depth <= 0)
                {
                    return false;
                }
            }
            else if (c.Kind == JinjaConstructKind.EndIf)
            {
                depth--;
                if (depth < 0)
                {
                    return false;
                }
            }
        }
        // Unclosed If blocks at the end also fail the check.
        return depth == 0;
    }

    // ------------------------------------------------------------------
    // Diagnostics
    // ------------------------------------------------------------------

    private static string UnclosedMessage(JinjaBlock block, string filePath)
    {
        var kind = block.Kind switch
        {
            JinjaBlockKind.Expression => "expression",
            JinjaBlockKind.Statement => "statement",
            JinjaBlockKind.Comment => "comment",
            _ => "block"
        };
        return $"Unclosed Jinja {kind} at line {block.Line} col {block.Column} in '{filePath}'.";
    }

    private static string MakeSnippet(string raw)
    {
        // Replace each CR and LF with a space, then clip to 60 characters plus an ellipsis.
        var collapsed = raw.Replace("\r", " ").Replace("\n", " ");
        // The snippet is clipped to 60 characters plus "...", so it is at most 63 characters long.
        return collapsed.Length <= 60 ? collapsed : collapsed.Substring(0, 60) + "...";
    }
}
