using System.ComponentModel.Composition;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.DynamicSql.Tree;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// The Teradata flavour of the policy that decides how a Dynamic SQL branch the graft could not
/// parse is carried into the converted source. Only delete statements are abandoned. Such a
/// branch is left untranslated unless it already runs in Snowflake as written, or unless the text
/// appended around it is a plain filter.
/// </summary>
[Export(typeof(IDynamicSqlBranchGraftPolicy))]
public class TdDynamicSqlBranchGraftPolicy : IDynamicSqlBranchGraftPolicy
{
    /// <summary>
    /// The Teradata abbreviation of the <c>DELETE</c> keyword.
    /// </summary>
    private const string DelKeyword = "DEL";

    /// <summary>
    /// The character Teradata places between the parts of a qualified object name.
    /// </summary>
    private const char NamePartSeparator = '.';

    /// <summary>
    /// The text a Teradata delete writes before the table name: <c>DELETE</c> or <c>DEL</c>, an
    /// optional <c>FROM</c>, and any qualifying name parts, each followed by the separator.
    /// </summary>
    private static readonly Regex TableNamePrefix = new Regex(
        $@"^\s*(?:DELETE|{DelKeyword})\s+(?:FROM\s+)?(?:[^\s{NamePartSeparator}]+\s*{Regex.Escape(NamePartSeparator.ToString())}\s*)*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// The same prefix in the form Snowflake accepts: <c>DELETE FROM</c> followed by any
    /// qualifying name parts, each followed by the separator.
    /// </summary>
    private static readonly Regex SnowflakeTableNamePrefix = new Regex(
        $@"^\s*DELETE\s+FROM\s+(?:[^\s{NamePartSeparator}]+\s*{Regex.Escape(NamePartSeparator.ToString())}\s*)*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Returns whether this policy governs a statement in the requested source language.
    /// </summary>
    public bool Handles(SourceLanguage language)
    {
        return language == SourceLanguage.Teradata;
    }

    /// <summary>
    /// Returns whether an unparseable branch is abandoned. This is the case when the branch is a
    /// delete that holds an assignment that contributed nothing.
    /// </summary>
    /// <param name="emittedBranchText">The branch text emitted for the dynamic statement.</param>
    /// <returns>True when the abandoned branch is a delete.</returns>
    public bool ShouldAbandonUnparseableBranch(string emittedBranchText)
    {
        // Markers are stripped before the keyword test so that marker text at the start cannot
        // hide a leading DELETE or DEL, while the outline is read from the unstripped text because
        // it needs those markers.
        return IsDeleteStatement(MarkerCommentFilter.StripMarkerSubstrings(emittedBranchText))
            && ContainsBlankContribution(DynamicSqlMarkerOutline.Read(emittedBranchText));
    }

    /// <summary>
    /// Returns whether an abandoned delete branch is left untranslated. A branch whose
    /// contributions are not confined to the table's name is always left untranslated. Otherwise
    /// the branch is kept when it runs in Snowflake as written, or when the text appended around
    /// the statement start is a plain filter.
    /// </summary>
    /// <param name="emittedBranchText">The branch text emitted for the dynamic statement.</param>
    /// <param name="execution">The execution that runs the branch.</param>
    /// <returns>True when the branch is left untranslated.</returns>
    public bool LeavesAbandonedBranchUntranslated(string emittedBranchText, ISqlDynamicSqlExecution execution)
    {
        DynamicSqlMarkerOutline root = DynamicSqlMarkerOutline.Read(emittedBranchText);
        DynamicSqlMarkerOutline? statementStart = FindStatementStartAssignment(root);

        // A null start means no value was passed on the way down, so the whole tree is treated as
        // the statement start and the later checks run against the root.
        bool inlineAssignment = statementStart == null;
        statementStart ??= root;

        // The order matters: each check assumes the statement start holds a blank contribution,
        // and the name check walks the whole tree, so the cheaper tests go first.
        if (!ContainsBlankContribution(statementStart)
            || HoldsTextOfAnotherAssignment(statementStart)
            || HasContributionOutsideTableName(root, statementStart))
        {
            // Nothing the graft reproduced could run in place of the statement.
            return true;
        }

        // This path applies only when no value owns the statement start and the execution is not
        // an execute with an expression body.
        if (inlineAssignment && !TranslatesLiteralAtExecSite(execution))
        {
            // The delete targets each Teradata database as `<Database>.<Table>`, which Snowflake
            // would read as a schema rather than a database. A branch written in Snowflake's
            // table naming runs as it stands. One that leans on the Teradata spelling is carried
            // across untranslated.
            return !RunsAsWrittenInSnowflake(root);
        }

        // The branch is kept only when the text appended around the statement start is a plain filter.
        StringBuilder appended = new StringBuilder();
        // Text under the statement start is excluded, so only the surroundings are tested as a
        // filter. For example, "DELETE FROM db." plus a value, followed by " WHERE id = 1", leaves
        // " WHERE id = 1" to test.
        AppendTextOutside(root, statementStart, appended);

        return !TdPassThroughFilterRecognizer.IsPassThrough(appended.ToString());
    }

    /// <summary>
    /// Returns whether the execution is an execute whose body is an expression.
    /// </summary>
    private static bool TranslatesLiteralAtExecSite(ISqlDynamicSqlExecution? execution)
    {
        return execution is SqlExecute { ExecuteBody: SqlExecuteBodyExpr };
    }

    /// <summary>
    /// Returns whether the grafted branch already runs in Snowflake as written. The text before
    /// the first value or unresolved part must be a Snowflake <c>DELETE FROM</c> prefix, and the
    /// text after the last such part must be a plain filter.
    /// </summary>
    private static bool RunsAsWrittenInSnowflake(DynamicSqlMarkerOutline root)
    {
        StringBuilder resolved = new StringBuilder();
        StringBuilder appended = new StringBuilder();

        // This flips at the first value or unresolved part and never flips back, so the resolved
        // text is the prefix before that first part.
        bool beforeBlank = false;

        Stack<DynamicSqlMarkerOutline> pending = new Stack<DynamicSqlMarkerOutline>();
        pending.Push(root);

        while (pending.Count > 0)
        {
            DynamicSqlMarkerOutline pair = pending.Pop();

            if (pair.Text is { } text)
            {
                (beforeBlank ? appended : resolved).Append(text);
            }
            else if (pair is { IsUnresolved: true } or { IsValue: true })
            {
                beforeBlank = true;
                // Each later value or unresolved part clears the buffer, so it ends up holding
                // only the text after the last such part.
                appended.Clear();
            }
            else
            {
                // Parts are pushed in reverse so they pop in source order, which keeps the
                // concatenated text in the order it was written.
                for (int index = pair.Parts.Count - 1; index >= 0; index--)
                {
                    pending.Push(pair.Parts[index]);
                }
            }
        }

        return SnowflakeTableNamePrefix.IsMatch(resolved.ToString())
            && TdPassThroughFilterRecognizer.IsPassThrough(appended.ToString());
    }

    /// <summary>
    /// Returns whether the text starts with the Teradata keyword naming a delete, which is
    /// <c>DELETE</c> or its <c>DEL</c> abbreviation.
    /// </summary>
    private static bool IsDeleteStatement(string resolvedText)
    {
        ReadOnlySpan<char> text = resolvedText.AsSpan().TrimStart();

        int end = 0;

        // Only the leading letters are taken as the keyword, so "DEL" followed by a space or "("
        // matches, but "DELETED" does not.
        while (end < text.Length && char.IsLetter(text[end]))
        {
            end++;
        }

        return IsDeleteKeyword(text[..end]);
    }

    /// <summary>
    /// Returns whether the word is a delete keyword, ignoring case.
    /// </summary>
    private static bool IsDeleteKeyword(ReadOnlySpan<char> word)
    {
        return word.Equals("DELETE".AsSpan(), StringComparison.OrdinalIgnoreCase)
            || word.Equals(DelKeyword.AsSpan(), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns whether the marker tree holds an assignment that no reconstruction reached and that
    /// contributed nothing at all, which is a string the graft cannot reproduce.
    /// </summary>
    private static bool ContainsBlankContribution(DynamicSqlMarkerOutline pair)
    {
        Stack<DynamicSqlMarkerOutline> pending = new Stack<DynamicSqlMarkerOutline>();
        pending.Push(pair);

        while (pending.Count > 0)
        {
            DynamicSqlMarkerOutline current = pending.Pop();

            // A blank contribution is a resolved value with no text and no nested pairs. An
            // unresolved part never counts, even when it is empty.
            if (current is { IsValue: true, IsUnresolved: false, HasText: false, Pairs.Count: 0 })
            {
                return true;
            }

            foreach (DynamicSqlMarkerOutline part in current.Pairs)
            {
                pending.Push(part);
            }
        }

        return false;
    }

    /// <summary>
    /// Follows the first part holding text down from the root while that part has no text of its
    /// own. Returns the last value passed on the way, or null when there is none.
    /// </summary>
    private static DynamicSqlMarkerOutline? FindStatementStartAssignment(DynamicSqlMarkerOutline root)
    {
        DynamicSqlMarkerOutline? current = null;
        DynamicSqlMarkerOutline pair = root;

        while (true)
        {
            if (pair.IsValue)
            {
                current = pair;
            }

            // Descent stops when no part holds text, or when the first such part has text of its
            // own. Only a part whose text lies deeper is followed.
            if (pair.Parts.FirstOrDefault(part => part.HasText) is not { Text: null } part)
            {
                return current;
            }

            pair = part;
        }
    }

    /// <summary>
    /// Returns whether a resolved value below the statement start holds text of its own. Such a
    /// value is a string the graft reproduced alongside the delete.
    /// </summary>
    private static bool HoldsTextOfAnotherAssignment(DynamicSqlMarkerOutline statementStart)
    {
        // The statement start itself is not examined, only the pairs under it, and an unresolved
        // subtree is skipped along with everything inside it.
        Stack<DynamicSqlMarkerOutline> pending = new Stack<DynamicSqlMarkerOutline>(statementStart.Pairs);

        while (pending.Count > 0)
        {
            DynamicSqlMarkerOutline current = pending.Pop();

            if (current.IsUnresolved)
            {
                continue;
            }

            if (current is { IsValue: true, HasOwnText: true })
            {
                return true;
            }

            foreach (DynamicSqlMarkerOutline part in current.Pairs)
            {
                pending.Push(part);
            }
        }

        return false;
    }

    /// <summary>
    /// Returns whether any unresolved part or empty value lies outside the statement start, or is
    /// not preceded by text that only names the table. Such a part contributes something other
    /// than a part of the table's name.
    /// </summary>
    private static bool HasContributionOutsideTableName(
        DynamicSqlMarkerOutline root,
        DynamicSqlMarkerOutline statementStart)
    {
        StringBuilder skipped = new StringBuilder();

        bool resolved = false;

        Stack<(DynamicSqlMarkerOutline Pair, bool Emitted)> pending =
            new Stack<(DynamicSqlMarkerOutline Pair, bool Emitted)>();

        // Text counts only once the walk is inside the statement start. The flag is inherited by
        // every part below it.
        pending.Push((root, ReferenceEquals(root, statementStart)));

        while (pending.Count > 0)
        {
            (DynamicSqlMarkerOutline pair, bool emitted) = pending.Pop();

            if (pair.Text is { } text && emitted)
            {
                skipped.Append(text);
            }
            else if (pair is { IsUnresolved: true } or { IsValue: true, Pairs.Count: 0 })
            {
                // Any contribution outside the statement start fails at once. Inside it, the first
                // contribution must follow a delete prefix and each later one must follow a lone
                // separator.
                if (!emitted || !FollowsNamePrefix(skipped.ToString(), resolved))
                {
                    return true;
                }

                resolved = true;
                // The text is reset after each contribution, so the separator check sees only what
                // lies between two contributions.
                skipped.Clear();
            }
            else
            {
                for (int index = pair.Parts.Count - 1; index >= 0; index--)
                {
                    DynamicSqlMarkerOutline part = pair.Parts[index];
                    pending.Push((part, emitted || ReferenceEquals(part, statementStart)));
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns whether the text read since the last contribution ends a prefix of the table's
    /// qualified name.
    /// </summary>
    /// <param name="before">All the consecutive text read since the last contribution.</param>
    /// <param name="afterContribution">Whether a contribution was already read. In that case only
    /// the name part separator may stand between the two contributions. Otherwise the text must be
    /// a delete keyword followed by the name parts written so far.</param>
    private static bool FollowsNamePrefix(string before, bool afterContribution)
    {
        if (afterContribution)
        {
            ReadOnlySpan<char> consecutive = before.AsSpan().Trim();

            // For example, " . " passes because it trims to "." alone, while ".x." or an empty
            // string fails.
            return consecutive.Length == 1 && consecutive[0] == NamePartSeparator;
        }

        return TableNamePrefix.IsMatch(before);
    }

    /// <summary>
    /// Appends every text fragment in the marker tree except those under the passed pair.
    /// </summary>
    private static void AppendTextOutside(
        DynamicSqlMarkerOutline root,
        DynamicSqlMarkerOutline excluded,
        StringBuilder appended)
    {
        Stack<DynamicSqlMarkerOutline> pending = new Stack<DynamicSqlMarkerOutline>();
        pending.Push(root);

        while (pending.Count > 0)
        {
            DynamicSqlMarkerOutline pair = pending.Pop();

            if (pair.Text is { } text)
            {
                appended.Append(text);
            }
            else if (!ReferenceEquals(pair, excluded))
            {
                for (int index = pair.Parts.Count - 1; index >= 0; index--)
                {
                    pending.Push(pair.Parts[index]);
                }
            }
        }
    }
}
