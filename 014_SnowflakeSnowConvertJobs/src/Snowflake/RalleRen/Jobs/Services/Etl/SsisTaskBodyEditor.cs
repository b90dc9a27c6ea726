using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Removes lines from a task body and keeps it valid: a body or block section left without a
/// statement gets a placeholder statement.
/// </summary>
internal sealed class SsisTaskBodyEditor
{
    internal const string EmptyBodyStatement = "   SELECT 1;";
    private static readonly Regex OpenerRegex = new(
        @"^(?:BEGIN|IF\b.*\bTHEN|(?:FOR|WHILE)\b.*\b(?:DO|LOOP)|LOOP|REPEAT|CASE\b(?!.*\bEND\b).*)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex IfBranchRegex = new(
        @"^(?:(?:ELSEIF|ELSE\s+IF)\b.*\bTHEN|ELSE)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex HandlerRegex = new(
        @"^WHEN\b.*\bTHEN$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex CloserRegex = new(
        @"^END\b",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex StatementEndRegex = new(
        @";\s*(?:--.*|/\*.*\*/)?$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex UntilRegex = new(
        @"^UNTIL\b",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex EndRepeatRegex = new(
        @"\bEND\s+REPEAT$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex CaseOpenerRegex = new(
        @"^CASE\b",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Indexes in remove refer to positions in the original body. When only blank or comment lines
    /// remain, one placeholder is appended so the body is never empty.
    /// </summary>
    public List<string> RemoveLines(IReadOnlyList<string> body, IReadOnlySet<int> remove)
    {
        var kept = body.Where((_, index) => !remove.Contains(index)).ToList();
        if (kept.All(line => IsIgnored(line.Trim(), line.Trim().TrimEnd(';').TrimEnd())))
        {
            kept.Add(EmptyBodyStatement);
            return kept;
        }
        PadEmptyBlocks(kept);
        return kept;
    }

    /// <summary>
    /// Walks the lines with a stack of open blocks and records each section that closes with no
    /// statement. Inserts happen afterwards, last index first, so earlier positions stay valid;
    /// e.g. gaps at 3 and 7 insert at 7, then at 3.
    /// </summary>
    private static void PadEmptyBlocks(List<string> lines)
    {
        var stack = new Stack<Frame>();
        var insertAt = new List<int>();
        var continued = false;
        for (var index = 0; index < lines.Count; index++)
        {
            var trimmed = lines[index].Trim();
            var statement = Regex.Replace(trimmed, @"\s*--.*$", string.Empty).TrimEnd(';').TrimEnd();
            if (IsIgnored(trimmed, statement))
            {
                continue;
            }

            // A multi-line statement's continuation lines are tokens, not SQL statements.
            var withinStatement = continued;
            continued = false;

            // Within an exception block only handlers are statements: the `EXCEPTION` keyword flips the
            // frame to handler mode, a `WHEN` keeps it, and leaving the block returns to statement mode.
            if (stack.TryPeek(out var top) && statement.Equals("EXCEPTION", StringComparison.OrdinalIgnoreCase))
            {
                top.CloseSection(index, insertAt);
                top.InException = true;
                top.HasStatement = true;
                continue;
            }

            // `WHILE <cond> DO` and `LOOP` open their body the way `FOR` and `REPEAT` do, without an `UNTIL`.
            // A statement that carries a construct's closing keyword is a multi-line one-liner, not a new
            // construct, so it does not open another.
            if (!withinStatement && OpenerRegex.IsMatch(statement))
            {
                top?.MarkStatement();
                var starter = CaseOpenerRegex.IsMatch(statement);
                // A CASE frame starts as having a statement because its arms are expression parts,
                // so the CASE line itself needs no padding.
                stack.Push(new Frame { IsCase = starter, HasStatement = starter });
                continue;
            }

            // A branch or handler only closes a section of its own construct. Within a continued statement the
            // line is part of an expression, not a section.
            if (top is not null && !withinStatement && (IfBranchRegex.IsMatch(statement)
                || (top.InException || top.IsCase) && HandlerRegex.IsMatch(statement)))
            {
                top.CloseSection(index, insertAt);
                // Each new branch or handler starts a fresh section that must gain its own
                // statement before the next one closes.
                top.HasStatement = false;
                continue;
            }

            // `REPEAT ... UNTIL <cond> END REPEAT` builds a single statement, so the
            // `UNTIL` condition and the closing `END REPEAT` are expression fragments, not SQL statements.
            if (top is not null && !withinStatement && UntilRegex.IsMatch(statement))
            {
                top.CloseSection(index, insertAt);
                top.HasStatement = true;
                if (EndRepeatRegex.IsMatch(statement))
                {
                    stack.Pop();
                }
            }
            else if (top is not null && !withinStatement && CloserRegex.IsMatch(statement))
            {
                stack.Pop().CloseSection(index, insertAt);
            }
            else
            {
                top?.MarkStatement();
                // A line without a trailing semicolon continues onto the next lines, which are
                // then not taken as openers, branches or closers.
                continued = !StatementEndRegex.IsMatch(trimmed);
            }
        }
        for (var index = insertAt.Count - 1; index >= 0; index--)
        {
            lines.Insert(insertAt[index], EmptyBodyStatement);
        }
    }

    /// <summary>
    /// A line counts as empty when it holds only semicolons or whitespace, or starts a comment;
    /// lines starting with '*' are taken as block comment bodies.
    /// </summary>
    private static bool IsIgnored(string trimmed, string statement) =>
        statement.Length == 0 || trimmed.StartsWith("--", StringComparison.Ordinal) ||
        trimmed.StartsWith("/*", StringComparison.Ordinal) || trimmed.StartsWith('*');

    private sealed class Frame
    {
        public bool HasStatement { get; set; }

        public bool InException { get; set; }

        /// <summary>
        /// Whether the frame is a <c>CASE</c> expression, whose <c>WHEN ... THEN</c> arms close sections the way
        /// exception handlers do.
        /// </summary>
        public bool IsCase { get; set; }

        public void MarkStatement() => HasStatement = true;

        /// <summary>
        /// Records the index of the closing line, so the placeholder lands just before it, inside
        /// the empty section.
        /// </summary>
        public void CloseSection(int index, List<int> insertAt)
        {
            if (!HasStatement)
            {
                insertAt.Add(index);
            }
        }
    }
}
