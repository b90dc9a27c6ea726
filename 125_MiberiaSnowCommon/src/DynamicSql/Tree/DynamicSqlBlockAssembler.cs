/*
 * Converts a parsed tree of literal text and markers, built from captured dynamic SQL text, into
 * SqlExpr values that rebuild that text as a string expression. From parses the text, and the
 * assembler then answers queries over the tree. ComputeOriginalArg yields the whole argument
 * expression, ComputeResolvedEntries fills an id-keyed table with one expression per resolved
 * marker, and GetWholeStatementIds, GetOuterWrapId and GetBareVarName report ids and names. All
 * building funnels through BuildExpr, which folds children left to right via OperandVisitor:
 * literals become quote-escaped string literals, markers become host-parameter references,
 * caller-built operands or REPLACE calls, and bare-variable hints and branch wraps stand in for
 * their children. Marker entries may then have their edge whitespace reshaped before they are
 * stored.
 */
namespace Miberia.Snow.Common.DynamicSql.Tree;

using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.DynamicSql.Markers;

/// <summary>
/// Turns a <see cref="DynamicSqlMarker"/> tree into <see cref="SqlExpr"/>
/// operands: every literal segment becomes an N'' literal and every inserted
/// value a host parameter, concatenated into one string-building expression.
/// </summary>
public sealed class DynamicSqlBlockAssembler
{
    /// <summary>
    /// Textual identity of COPY INTO statements, matched case-insensitively.
    /// </summary>
    public const string CopyIntoKeyword = "COPY INTO";

    /// <summary>
    /// Matched case-insensitively by HasUnquotedFromBind, and only at the start of the text or
    /// after a character that is not a letter or digit.
    /// </summary>
    private const string FromKeyword = "FROM";

    /// <summary>
    /// Prefixes of tool-authored issue-comment lines, which are never SQL.
    /// </summary>
    private const string NorvevexLinePrefix = "--**";

    /// <summary>
    /// StripIssueCommentLines drops a line whose trimmed text starts with this prefix or with
    /// NorvevexLinePrefix; the next two prefixes drop a line wherever they occur in it.
    /// </summary>
    private const string ResolveEwiPrefix = "!!!RESOLVE EWI!!!";
    private const string NorvevexIssuePrefix = "SSC-NORVEVEX-";
    private const string EwiIssuePrefix = "SSC-EWI-";

    /// <summary>
    /// The parsed tree read by every query; it is never reassigned.
    /// </summary>
    private readonly DynamicSqlMarker root;
    /// <summary>
    /// Used only by BuildMarkerOperand. ComputeOriginalArg's host-parameter paths pass no
    /// translator, so they apply the prefix-stripping rule instead.
    /// </summary>
    private readonly Func<string, string>? variableNameTranslator;
    /// <summary>
    /// Given a marker name, it may return a ready operand; a null result falls back to a
    /// host-parameter reference.
    /// </summary>
    private readonly Func<string, SqlExpr?>? markerOperandBuilder;
    /// <summary>
    /// Holds a back reference to this instance so it can reach BuildMarkerOperand. It keeps no
    /// state, so one instance serves every BuildExpr call.
    /// </summary>
    private readonly OperandVisitor operandVisitor;
    /// <summary>
    /// Stateless, so one instance serves GetBareVarName and ComputeOriginalArg. SingleMarkerFinder
    /// keeps state and is instead created per search.
    /// </summary>
    private readonly BareVarHintFinder bareVarHintFinder;

    /// <summary>
    /// Copied from the root once, at construction.
    /// </summary>
    public bool HasSalvagedMarkers { get; }

    private static SqlEmit Sql => SqlEmit.Instance;

    internal DynamicSqlBlockAssembler(
        DynamicSqlMarker root,
        Func<string, string>? variableNameTranslator = null,
        Func<string, SqlExpr?>? markerOperandBuilder = null)
    {
        this.root = root;
        this.HasSalvagedMarkers = root.HasSalvagedMarkers;
        this.variableNameTranslator = variableNameTranslator;
        this.markerOperandBuilder = markerOperandBuilder;
        this.operandVisitor = new OperandVisitor(this);
        this.bareVarHintFinder = new BareVarHintFinder();
    }

    /// <summary>
    /// Parses the captured text and returns a builder over the result.
    /// </summary>
    public static DynamicSqlBlockAssembler From(
        string text,
        Func<string, string>? variableNameTranslator = null,
        Func<string, SqlExpr?>? markerOperandBuilder = null)
    {
        // A fresh parser per call; the tree it returns becomes the assembler's root.
        var parser = new DynamicSqlBlockMarker.Parser();
        return new DynamicSqlBlockAssembler(parser.Parse(text), variableNameTranslator, markerOperandBuilder);
    }

    /// <summary>
    /// The id of the first top-level bare-variable hint or branch wrap marker
    /// with a non-zero id, or null.
    /// </summary>
    public int? GetOuterWrapId()
    {
        // Only direct children of the root are checked, in order, so the earliest qualifying child
        // wins and deeper markers never count. As elsewhere in this class, id 0 means the marker
        // has no id.
        foreach (var child in this.root.Children)
        {
            if (child is DynamicSqlMarker marker
                && (marker.IsBareVarHint || marker.IsBranchWrap)
                && marker.Id != 0)
            {
                return marker.Id;
            }
        }

        return null;
    }

    /// <summary>
    /// The name of a <see cref="DynamicSqlMarker.IsBareVarHint"/> marker
    /// anywhere in this tree, or null.
    /// </summary>
    public string? GetBareVarName()
    {
        // Depth-first and pre-order: the first hint with a non-empty name wins. A hint with an
        // empty name is passed over, but its children are still searched.
        return this.root.Accept(this.bareVarHintFinder);
    }

    /// <summary>
    /// Ids of resolved markers that form a whole argument on their own at some
    /// level of the tree.
    /// </summary>
    public IReadOnlyCollection<int> GetWholeStatementIds()
    {
        // A set, so an id reached on more than one path is reported once.
        var ids = new HashSet<int>();
        // At the root, text of any kind around a single marker is ignored. Deeper levels accept
        // only whitespace or ';' beside the marker. Example: root ["EXEC(", A(5) with children
        // [B(7)], ")"] yields {5, 7}.
        CollectArgumentIds(this.root.Children, ids);
        return ids;
    }

    /// <summary>
    /// Fills <paramref name="table"/> with one entry per resolved marker node
    /// anywhere in the tree.
    /// </summary>
    public Dictionary<int, SqlExpr> ComputeResolvedEntries(
        Dictionary<int, SqlExpr> table,
        HashSet<int>? expectedIds = null,
        HashSet<int>? declinedIds = null)
    {
        // The caller's table is mutated in place and returned; entries it already holds for an id
        // are kept, because additions use TryAdd.
        this.Visit(this.root, table, expectedIds, declinedIds);
        return table;
    }

    private void Visit(DynamicSqlMarker node, Dictionary<int, SqlExpr> table, HashSet<int>? expectedIds, HashSet<int>? declinedIds)
    {
        // Computed once per level and consulted for each direct child's entry.
        var displacedIds = OriginalShapeSelector.FindLeftDisplacedNestedMarkers(node);
        foreach (var child in node.Children)
        {
            if (child is not DynamicSqlMarker marker)
            {
                continue;
            }

            // Bare-variable hints and branch wraps are left out here. They become expected only
            // through TryAddParameterizedCopyInto.
            if (marker.Id != 0 && !marker.IsBareVarHint && !marker.IsBranchWrap)
            {
                expectedIds?.Add(marker.Id);
            }

            // A true result means the container already has its entry. Visit still descends into
            // it, so nested resolved markers get entries as well.
            if (TryAddParameterizedCopyInto(marker, table, expectedIds))
            {
                this.Visit(marker, table, expectedIds, declinedIds);
                continue;
            }

            // The entry is added before descending, so a parent's entry is stored before its
            // descendants'. For a duplicated id, the first occurrence in this pre-order walk keeps
            // its expression.
            this.AddResolvedEntry(marker, displacedIds, table, declinedIds);
            this.Visit(marker, table, expectedIds, declinedIds);
        }
    }

    private void AddResolvedEntry(DynamicSqlMarker node, HashSet<int> displacedIds, Dictionary<int, SqlExpr> table, HashSet<int>? declinedIds)
    {
        // Unresolved markers, containers and id 0 never get an entry here.
        if (node is null || node.IsUnresolved || node.IsBareVarHint || node.IsBranchWrap || node.Id == 0)
        {
            return;
        }

        // This tests the REPLACE markers among the node's children, not the node itself. On a
        // change, the id is declined and any stored entry for it is removed, so later nodes with
        // the same id are stopped by the next check.
        if (ChangesReplaceSearchText(node.Children))
        {
            declinedIds?.Add(node.Id);
            table.Remove(node.Id);
            return;
        }

        if (declinedIds?.Contains(node.Id) ?? false)
        {
            return;
        }

        // The second value decides whether the marker's recorded leading and trailing whitespace
        // counts are applied to the built expression.
        var (selection, continuousOriginalText) = OriginalShapeSelector.Select(
            node, displacedIds.Contains(node.Id));

        var expr = this.BuildExpr(selection);
        if (!continuousOriginalText)
        {
            // A negative count on either side leaves the expression unchanged.
            expr = this.ApplyWhitespaceShape(expr, node.LeadingWhitespace, node.TrailingWhitespace);
        }

        table.TryAdd(node.Id, expr);
    }

    /// <summary>
    /// The block's argument expression as written.
    /// </summary>
    public SqlExpr ComputeOriginalArg()
    {
        // The checks run in priority order. A named bare-variable hint anywhere in the tree
        // outranks every other shape.
        if (this.root.Accept(this.bareVarHintFinder) is { } bareVarName)
        {
            // Without a translator the name only loses leading '@', ':' and '$'. For example,
            // "@stmt" becomes parameter stmt.
            return BuildHostParameterRef(bareVarName, translator: null);
        }

        if (OriginalShapeSelector.TryFindSingleBranchWrap(this.root.Children, out var wrap) && wrap is not null)
        {
            var (hintSelection, replaced) = OriginalShapeSelector.Select(wrap, frameDisplacedByRoundTrip: false);

            // The selection is one marker without REPLACE, with at most whitespace or ';' text
            // around it, so the argument is just that variable.
            if (TryAsSingleTopLevelMarker(hintSelection, out var markerName))
            {
                return BuildHostParameterRef(markerName, translator: null);
            }

            // For example, root children [wrap, " ) ;"] give " )", which is appended to the wrap's
            // expression.
            string trailingText = TextAfterBranchWrap(this.root.Children, wrap);
            if (trailingText.Length > 0)
            {
                return AppendTextAfterBranchWrap(this.BuildExpr(hintSelection), trailingText);
            }

            var hintChildren = hintSelection;
            // When the selection was not replaced, the root's literal text around the wrap is
            // merged in, unless nothing but whitespace and leading semicolons precedes the wrap.
            if (!replaced)
            {
                hintChildren = this.WithTextSurroundingWrap(wrap, hintSelection);
            }

            return this.BuildExpr(hintChildren);
        }

        // For example, root [" ", marker "@q", ";"] yields host parameter q.
        if (TryAsSingleTopLevelMarker(this.root.Children, out var nestedName))
        {
            return BuildHostParameterRef(nestedName, translator: null);
        }

        // Fallback: all root children concatenated in order, as written.
        return this.BuildExpr(this.root.Children);
    }

    /// <summary>
    /// The closing parentheses (with their leading whitespace) that follow the
    /// branch wrap among <paramref name="children"/>, when only literals follow
    /// it and nothing but semicolons, whitespace or an INTO clause comes after
    /// those parentheses; else "".
    /// </summary>
    private static string TextAfterBranchWrap(IList<DynamicSqlNode> children, DynamicSqlMarker branchWrap)
    {
        var text = new System.Text.StringBuilder();
        var pastBranchWrap = false;

        foreach (var child in children)
        {
            if (!pastBranchWrap)
            {
                if (ReferenceEquals(child, branchWrap))
                {
                    pastBranchWrap = true;
                }
            }
            else if (child is DynamicSqlLiteral literal)
            {
                text.Append(literal.Text);
            }
            else
            {
                // Any marker after the wrap gives "". If the wrap is not among the children at
                // all, the collected text stays empty and the result is "" too.
                return string.Empty;
            }
        }

        string rest = text.ToString();
        // The leading whitespace is skipped but kept in the returned prefix.
        int index = 0;
        while (index < rest.Length && char.IsWhiteSpace(rest[index]))
        {
            index++;
        }

        int closing = index;
        // Consecutive ')' characters are counted; whitespace between them ends the run.
        while (index < rest.Length && rest[index] == ')')
        {
            index++;
        }

        // No ')' directly after the whitespace means there is no closing text to carry.
        if (index == closing)
        {
            return string.Empty;
        }

        // Example: "  ));" gives tail ";", so "  ))" is returned and the semicolon is dropped.
        string tail = rest.Substring(index).TrimStart();
        if (tail.Length == 0
            || tail.All(character => character == ';' || char.IsWhiteSpace(character)))
        {
            return rest.Substring(0, index);
        }

        // INTO must be a whole word. "))INTO x" returns "))", while "))INTOX" has 'X' at index 4
        // and returns "".
        if (tail.StartsWith("INTO", StringComparison.OrdinalIgnoreCase)
            && (tail.Length == "INTO".Length || !char.IsLetterOrDigit(tail[4])))
        {
            return rest.Substring(0, index);
        }

        return string.Empty;
    }

    private static SqlExpr AppendTextAfterBranchWrap(SqlExpr expr, string text)
    {
        // Empty text, or text containing a double quote, leaves the expression unchanged.
        if (text.Length == 0 || text.Contains('"'))
        {
            return expr;
        }

        if (expr is SqlLiteralExpr literal)
        {
            return AppendToLiteral(literal, text);
        }

        // Descends the right spine so the text joins the rightmost literal instead of adding an
        // operand. For example, (a || 'x') plus ")" becomes (a || 'x)').
        if (expr is SqlConcatenation concatenation)
        {
            return Sql.Concatenation(
                concatenation.Left,
                AppendTextAfterBranchWrap(concatenation.Right, text),
                default);
        }

        // If the rightmost operand is not a literal, a new literal is appended, with its single
        // quotes doubled.
        return Sql.Concatenation(
            expr,
            Sql.LiteralExpr(Sql.NlString(text.Replace("'", "''"))),
            default);
    }

    private static SqlExpr AppendToLiteral(SqlLiteralExpr lit, string text)
    {
        string body = lit.Literal.Text;
        // Only literal text wrapped in single quotes can be extended; anything else is returned
        // unchanged.
        if (body.Length < 2 || body[0] != '\'' || body[^1] != '\'')
        {
            return lit;
        }

        // The existing body is already escaped and is kept as is. Only the appended text has its
        // quotes doubled.
        return Sql.LiteralExpr(Sql.NlString(body[1..^1] + text.Replace("'", "''")));
    }

    /// <summary>
    /// True when a REPLACE marker among <paramref name="children"/> has no
    /// original text, or its search text occurs a different number of times
    /// (case-sensitively or not) in the original text than in its children.
    /// </summary>
    private static bool ChangesReplaceSearchText(IList<DynamicSqlNode> children)
    {
        foreach (var child in children)
        {
            // Markers without REPLACE search text are not inspected.
            if (child is not DynamicSqlMarker marker || marker.ReplaceSearchText is not { } searchText)
            {
                continue;
            }

            // With no original text there is nothing to compare, so the marker counts as changed.
            if (marker.OriginalInnerText is null)
            {
                return true;
            }

            // The original inner text is reparsed and flattened so it compares with the current
            // children on the same footing.
            string originalText = OriginalShapeSelector.Flatten(
                new DynamicSqlBlockMarker.Parser().Parse(marker.OriginalInnerText).Children);
            string currentText = OriginalShapeSelector.Flatten(marker.Children);
            // All four counts must agree. For example, "ab AB ab" with search "ab" counts 2
            // ordinally but 3 ignoring case, so it is treated as changed.
            int count = CountOccurrences(originalText, searchText, StringComparison.Ordinal);
            if (count != CountOccurrences(originalText, searchText, StringComparison.OrdinalIgnoreCase)
                || count != CountOccurrences(currentText, searchText, StringComparison.Ordinal)
                || count != CountOccurrences(currentText, searchText, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    private static int CountOccurrences(string text, string searchText, StringComparison comparison)
    {
        int count = 0;
        // The count is non-overlapping because each search resumes after the previous match:
        // "aaaa" with "aa" counts 2.
        for (int index = text.IndexOf(searchText, comparison);
            index >= 0;
            index = text.IndexOf(searchText, index + searchText.Length, comparison))
        {
            count++;
        }

        return count;
    }

    /// <summary>
    /// Records a bare-variable hint or branch wrap whose literal text holds a
    /// COPY INTO with a FROM ? bind as one literal entry of that text, issue
    /// comment lines removed.
    /// </summary>
    private bool TryAddParameterizedCopyInto(DynamicSqlMarker wrap, Dictionary<int, SqlExpr> table, HashSet<int>? expectedIds)
    {
        bool containerMarker = wrap.IsBareVarHint || wrap.IsBranchWrap;
        // Only a container with a non-zero id whose literal text holds COPY INTO and a FROM ? bind
        // qualifies.
        if (wrap.Id == 0 || !containerMarker
            || !ContainsParameterizedCopyInto(wrap.Children))
        {
            return false;
        }

        // A branch wrap that mentions its own id below itself is skipped.
        if (wrap.IsBranchWrap && MarkerIdOccursIn(wrap.Children, wrap.Id))
        {
            return false;
        }

        // A container id is recorded as expected only on this path.
        expectedIds?.Add(wrap.Id);

        // Nested markers contribute only their literal text, and issue lines are removed. For
        // example, "COPY INTO t\n--** note\nFROM ?" becomes "COPY INTO t\nFROM ?".
        string text = StripIssueCommentLines(FlattenLiterals(wrap.Children));
        // Single quotes are doubled so the text fits inside one string literal.
        table.TryAdd(wrap.Id, Sql.LiteralExpr(Sql.NlString(text.Replace("'", "''", StringComparison.Ordinal))));
        return true;
    }

    /// <summary>
    /// True when <paramref name="id"/> is the id attached to some marker in
    /// <paramref name="nodes"/>' tree.
    /// </summary>
    private static bool MarkerIdOccursIn(IList<DynamicSqlNode> nodes, int id)
    {
        foreach (var node in nodes)
        {
            // Checks marker ids at every depth, depth-first; literals are skipped.
            if (node is DynamicSqlMarker marker
                && (marker.Id == id || MarkerIdOccursIn(marker.Children, id)))
            {
                return true;
            }
        }

        return false;
    }

    private static bool ContainsParameterizedCopyInto(IList<DynamicSqlNode> children)
    {
        // Marker names never contribute, only literal text, gathered depth-first.
        string childrenText = FlattenLiterals(children);
        return childrenText.Contains(CopyIntoKeyword, StringComparison.OrdinalIgnoreCase)
            && HasUnquotedFromBind(childrenText);
    }

    private static bool HasUnquotedFromBind(string text)
    {
        int index = 0;
        while (index < text.Length)
        {
            // FROM must begin the text or follow a character that is not a letter or digit; the
            // character after it is not tested here.
            if (index + FromKeyword.Length <= text.Length
                && text.AsSpan(index, FromKeyword.Length).Equals(FromKeyword.AsSpan(), StringComparison.OrdinalIgnoreCase)
                && (index == 0 || !char.IsLetterOrDigit(text[index - 1])))
            {
                int afterFrom = index + FromKeyword.Length;
                while (afterFrom < text.Length && char.IsWhiteSpace(text[afterFrom]))
                {
                    afterFrom++;
                }

                // After optional whitespace, the next character must be '?'. "FROM ?" and "FROM?"
                // match; "FROM @stage" does not.
                if (afterFrom < text.Length && text[afterFrom] == '?')
                {
                    return true;
                }
            }

            // Advances one character at a time, so every position is tried.
            index++;
        }

        return false;
    }

    private static string FlattenLiterals(IList<DynamicSqlNode> nodes)
    {
        var builder = new System.Text.StringBuilder();
        AppendLiterals(nodes, builder);
        return builder.ToString();
    }

    private static void AppendLiterals(IList<DynamicSqlNode> nodes, System.Text.StringBuilder builder)
    {
        foreach (var node in nodes)
        {
            if (node is DynamicSqlLiteral literal)
            {
                builder.Append(literal.Text);
            }
            else if (node is DynamicSqlMarker marker)
            {
                // Descends into the marker in place, keeping the text in document order.
                AppendLiterals(marker.Children, builder);
            }
        }
    }

    /// <summary>
    /// Removes tool-authored issue comment lines from the text.
    /// </summary>
    private static string StripIssueCommentLines(string text)
    {
        // CRLF is normalized so the split is on LF alone. The result is joined with LF, so
        // original CRLF endings are not kept.
        string[] lines = text.Replace("\r\n", "\n", StringComparison.Ordinal).Split('\n');
        var kept = new List<string>(lines.Length);
        foreach (string line in lines)
        {
            string trimmed = line.TrimStart();
            // Two prefixes must start the line after its leading whitespace; the other two drop
            // the line wherever they appear.
            if (trimmed.StartsWith(NorvevexLinePrefix, StringComparison.Ordinal)
                || trimmed.StartsWith(ResolveEwiPrefix, StringComparison.Ordinal)
                || trimmed.Contains(NorvevexIssuePrefix, StringComparison.Ordinal)
                || trimmed.Contains(EwiIssuePrefix, StringComparison.Ordinal))
            {
                continue;
            }

            kept.Add(line);
        }

        // The final Trim also removes blank lines left at either end.
        return string.Join('\n', kept).Trim();
    }

    /// <summary>
    /// An empty list of children composes as an empty literal.
    /// </summary>
    private SqlExpr BuildExpr(IList<DynamicSqlNode> children)
    {
        if (children.Count == 0)
        {
            return Sql.LiteralExpr(Sql.NlString(string.Empty));
        }

        // A left fold: [a, b, c] becomes (a || b) || c. So the rightmost operand is the top node's
        // right child, and the leftmost sits at the bottom of the left spine. The shaping and
        // dropping methods below rely on this shape.
        var result = children[0].Accept(this.operandVisitor);
        for (int index = 1; index < children.Count; index++)
        {
            result = Sql.Concatenation(result, children[index].Accept(this.operandVisitor), default)!;
        }

        return result!;
    }

    /// <summary>
    /// Pins the leading and trailing blanks of the expression's edge literals
    /// to the given counts; a negative count leaves the expression alone.
    /// Edge literals left empty are dropped.
    /// </summary>
    private SqlExpr ApplyWhitespaceShape(SqlExpr expr, int leading, int trailing)
    {
        // A negative count on either side cancels all shaping, including the other side.
        if (leading < 0 || trailing < 0)
        {
            return expr;
        }

        // A lone literal is shaped directly and is kept even if it becomes empty.
        if (expr is SqlLiteralExpr literal)
        {
            return ShapeLiteral(literal, leading, trailing);
        }

        // Shaping runs before dropping. For example, a leftmost literal "   " with leading 0
        // becomes empty and is then removed.
        expr = ShapeLeading(expr, leading);
        expr = ShapeTrailing(expr, trailing);
        expr = DropEmptyLeadingLiteral(expr);
        expr = DropEmptyTrailingLiteral(expr);
        return expr;
    }

    private static SqlExpr DropEmptyLeadingLiteral(SqlExpr expr)
    {
        if (expr is not SqlConcatenation concatenation)
        {
            return expr;
        }

        // Recurses down the left spine to the leftmost operand.
        var left = DropEmptyLeadingLiteral(concatenation.Left);
        if (IsEmptyLiteral(left))
        {
            // An empty leftmost literal is removed by replacing its concatenation with the right
            // operand. For example, ('' || x) || y becomes x || y.
            return concatenation.Right;
        }

        // Unchanged subtrees are returned by reference rather than rebuilt.
        return ReferenceEquals(left, concatenation.Left)
            ? expr
            : Sql.Concatenation(left, concatenation.Right, default);
    }

    private static SqlExpr DropEmptyTrailingLiteral(SqlExpr expr)
    {
        if (expr is not SqlConcatenation concatenation)
        {
            return expr;
        }

        var right = DropEmptyTrailingLiteral(concatenation.Right);
        if (IsEmptyLiteral(right))
        {
            return concatenation.Left;
        }

        return ReferenceEquals(right, concatenation.Right)
            ? expr
            : Sql.Concatenation(concatenation.Left, right, default);
    }

    private static bool IsEmptyLiteral(SqlExpr expr)
    {
        if (expr is not SqlLiteralExpr literal)
        {
            return false;
        }

        string body = literal.Literal.Text;
        // An empty N-prefixed literal is three characters long; an empty plain literal is two.
        if (body.StartsWith("N'", StringComparison.OrdinalIgnoreCase) && body.EndsWith('\''))
        {
            return body.Length == 3;
        }

        return body.Length == 2 && body[0] == '\'' && body[1] == '\'';
    }

    private SqlExpr ShapeLeading(SqlExpr expr, int leading)
    {
        if (expr is SqlLiteralExpr literal)
        {
            // The leftmost literal is shaped on its leading edge only; -1 keeps its trailing edge.
            return ShapeLiteral(literal, leading, -1);
        }

        if (expr is SqlConcatenation concatenation)
        {
            // Only the left operand changes, but the concatenation is rebuilt every time.
            return Sql.Concatenation(
                this.ShapeLeading(concatenation.Left, leading),
                concatenation.Right,
                default);
        }

        // If the leftmost operand is not a literal, for example a parameter, nothing is inserted.
        return expr;
    }

    private SqlExpr ShapeTrailing(SqlExpr expr, int trailing)
    {
        if (expr is SqlLiteralExpr literal)
        {
            return ShapeLiteral(literal, -1, trailing);
        }

        if (expr is SqlConcatenation concatenation)
        {
            return Sql.Concatenation(
                concatenation.Left,
                this.ShapeTrailing(concatenation.Right, trailing),
                default);
        }

        return expr;
    }

    /// <summary>
    /// Leading: >= 0 trims the literal's leading whitespace and prepends that
    /// many spaces; -1 keeps its edge. Trailing: the same for the trailing edge.
    /// </summary>
    private static SqlExpr ShapeLiteral(SqlLiteralExpr lit, int leading, int trailing)
    {
        string body = lit.Literal.Text;
        // Literal text that is not wrapped in single quotes is returned unchanged.
        if (body.Length < 2 || body[0] != '\'' || body[^1] != '\'')
        {
            return lit;
        }

        string inner = body[1..^1];
        if (leading >= 0)
        {
            string trimmed = TrimLeadingWhitespace(inner);
            // For example, inner "\n  SELECT 1 " with leading 1 and trailing 0 becomes " SELECT
            // 1".
            inner = leading > 0 ? new string(' ', leading) + trimmed : trimmed;
        }

        if (trailing >= 0)
        {
            string trimmed = TrimTrailingWhitespace(inner);
            inner = trailing > 0 ? trimmed + new string(' ', trailing) : trimmed;
        }

        // The inner text is reused as is, so quotes already doubled stay doubled.
        return Sql.LiteralExpr(Sql.NlString(inner));
    }

    private static string TrimLeadingWhitespace(string text)
    {
        int index = 0;
        while (index < text.Length && char.IsWhiteSpace(text[index]))
        {
            index++;
        }

        // Returns the same string instance when there is nothing to trim.
        return index == 0 ? text : text[index..];
    }

    private static string TrimTrailingWhitespace(string text)
    {
        int end = text.Length;
        while (end > 0 && char.IsWhiteSpace(text[end - 1]))
        {
            end--;
        }

        return end == text.Length ? text : text[..end];
    }

    /// <summary>
    /// Surrounds <paramref name="children"/> with the root's literal siblings
    /// before and after <paramref name="wrap"/>, merged into single literals,
    /// unless nothing carrying SQL precedes the wrap.
    /// </summary>
    private IList<DynamicSqlNode> WithTextSurroundingWrap(DynamicSqlMarker wrap, IList<DynamicSqlNode> children)
    {
        // Only literal siblings are gathered. Other markers among the root's children do not
        // appear in the result.
        var before = new List<DynamicSqlNode>();
        var after = new List<DynamicSqlNode>();
        bool pastWrap = false;
        foreach (var child in this.root.Children)
        {
            if (ReferenceEquals(child, wrap))
            {
                pastWrap = true;
            }
            else if (child is DynamicSqlLiteral)
            {
                if (pastWrap)
                {
                    after.Add(child);
                }
                else
                {
                    before.Add(child);
                }
            }
        }

        // If the text before the wrap is only whitespace and semicolons, the wrap's own children
        // are used alone.
        if (NothingOpenedBeforeWrap(before))
        {
            return children;
        }

        // The order is text before the wrap, then the wrap's children, then text after it.
        List<DynamicSqlNode> combined = [.. before, .. children, .. after];
        return CoalesceLiterals(combined);
    }

    private static bool NothingOpenedBeforeWrap(IEnumerable<DynamicSqlNode> before)
    {
        return !CarriesSql(before);
    }

    /// <summary>
    /// Whether any literal holds text other than whitespace and leading ';'.
    /// </summary>
    private static bool CarriesSql(IEnumerable<DynamicSqlNode> literals)
    {
        // Only semicolons at the start, after whitespace, are ignored. For example, "  ;;  "
        // carries no SQL, but "; ;" still leaves ";" and counts as SQL.
        return literals.Any(node => node is DynamicSqlLiteral literal
            && literal.Text.TrimStart().TrimStart(';').Trim().Length > 0);
    }

    /// <summary>
    /// Merges consecutive literal nodes into single literals.
    /// </summary>
    private static IList<DynamicSqlNode> CoalesceLiterals(IList<DynamicSqlNode> nodes)
    {
        var merged = new List<DynamicSqlNode>();
        var literalText = new System.Text.StringBuilder();
        bool hasLiteral = false;

        // Emits the pending run of literal text as one literal, and only when at least one literal
        // was seen.
        void FlushLiteral()
        {
            if (!hasLiteral)
            {
                return;
            }

            // A new literal node is created; the merged originals are not reused. For example,
            // ["a", "b", M, "c"] becomes ["ab", M, "c"].
            merged.Add(new DynamicSqlLiteral(literalText.ToString()));
            literalText.Clear();
            hasLiteral = false;
        }

        foreach (var node in nodes)
        {
            if (node is DynamicSqlLiteral literal)
            {
                literalText.Append(literal.Text);
                hasLiteral = true;
            }
            else
            {
                FlushLiteral();
                merged.Add(node);
            }
        }

        // Flushes a literal run at the end of the list.
        FlushLiteral();
        return merged;
    }

    private bool TryAsSingleTopLevelMarker(IList<DynamicSqlNode> children, out string name)
    {
        var marker = FindSoleMarkerChild(children);
        name = marker?.Name ?? string.Empty;
        // A REPLACE marker does not count as a bare variable, so its REPLACE call survives through
        // BuildExpr. The name is "" when no marker is found.
        return marker is not null && marker.ReplaceSearchText is null;
    }

    /// <summary>
    /// Text of any kind is ignored here. Zero markers or more than one give null.
    /// </summary>
    private static DynamicSqlMarker? FindSoleMarkerIgnoringText(IList<DynamicSqlNode> children)
    {
        DynamicSqlMarker? marker = null;
        foreach (var child in children)
        {
            if (child is DynamicSqlMarker candidateMarker)
            {
                if (marker is not null)
                {
                    return null;
                }

                marker = candidateMarker;
            }
        }

        return marker;
    }

    /// <summary>
    /// The only marker among <paramref name="children"/>, provided every other
    /// child is a literal of whitespace or ';' only; else null.
    /// </summary>
    private static DynamicSqlMarker? FindSoleMarkerChild(IList<DynamicSqlNode> children)
    {
        // A new finder per call, because it records the candidate it has seen.
        var finder = new SingleMarkerFinder();
        foreach (var child in children)
        {
            // Stops at the first literal with other content or the second marker.
            if (!child.Accept(finder))
            {
                return null;
            }
        }

        // Null when the children hold no marker at all.
        return finder.Candidate;
    }

    private static void CollectArgumentIds(IList<DynamicSqlNode> children, HashSet<int> ids)
    {
        // The lenient rule: surrounding literal text is ignored.
        CollectStatementIds(FindSoleMarkerIgnoringText(children), ids);
    }

    private static void CollectStatementIds(IList<DynamicSqlNode> children, HashSet<int> ids)
    {
        // The strict rule: only whitespace or ';' may accompany the marker.
        CollectStatementIds(FindSoleMarkerChild(children), ids);
    }

    private static void CollectStatementIds(DynamicSqlMarker? marker, HashSet<int> ids)
    {
        if (marker is null)
        {
            return;
        }

        // A container is looked through with the lenient rule, and its own id is never added.
        if (marker.IsBareVarHint || marker.IsBranchWrap)
        {
            CollectArgumentIds(marker.Children, ids);
            return;
        }

        // An unresolved or id-less marker ends the descent, so markers below it are not collected.
        if (marker.IsUnresolved || marker.Id == 0)
        {
            return;
        }

        ids.Add(marker.Id);
        // After a resolved marker, a nested marker counts only if it stands alone among that
        // marker's children.
        CollectStatementIds(marker.Children, ids);
    }

    /// <summary>
    /// The operand for a marker: a hint or branch wrap stands for its children;
    /// any other marker for the caller-built operand or its host parameter,
    /// wrapped in REPLACE when the marker carries a replacement.
    /// </summary>
    private SqlExpr? BuildMarkerOperand(DynamicSqlMarker node)
    {
        if (node.IsBareVarHint || node.IsBranchWrap)
        {
            // A container's children are built recursively, so markers nested in it become
            // operands too.
            return this.BuildExpr(node.Children);
        }

        // The caller's builder takes precedence. The translator is used only for the
        // host-parameter fallback.
        var operand = this.markerOperandBuilder?.Invoke(node.Name)
            ?? BuildHostParameterRef(node.Name, this.variableNameTranslator);

        // REPLACE is built only when both search and replacement texts are present.
        if (node.ReplaceSearchText is not null && node.ReplaceReplacementText is { } replacement)
        {
            return BuildReplaceCall(operand, node.ReplaceSearchText, replacement);
        }

        return operand;
    }

    private static SqlExpr BuildReplaceCall(SqlExpr operand, string searchText, string replacementText)
    {
        List<SqlArgumentBase> arguments =
        [
            Sql.Argument(operand),
            Sql.Argument(Sql.LiteralExpr(Sql.NlString(searchText))),
            Sql.Argument(Sql.LiteralExpr(Sql.NlString(replacementText))),
        ];
        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"REPLACE"),
            Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// A host-parameter reference for the marker's variable name, translated
    /// when a translator is given, else with leading '@', ':' and '$' removed.
    /// </summary>
    private static SqlExpr BuildHostParameterRef(string markerName, Func<string, string>? translator)
    {
        string name = translator is not null
            ? translator(markerName)
            : markerName.TrimStart('@', ':', '$');

        // If translation or stripping leaves nothing (for example "@@"), the raw marker name is
        // used instead.
        if (string.IsNullOrEmpty(name))
        {
            name = markerName;
        }

        return Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)name));
    }

    private sealed class OperandVisitor : IDynamicSqlNodeVisitor<SqlExpr?>
    {
        private readonly DynamicSqlBlockAssembler owner;

        public OperandVisitor(DynamicSqlBlockAssembler owner)
        {
            this.owner = owner;
        }

        public SqlExpr? VisitLiteral(DynamicSqlLiteral node)
        {
            // Single quotes are doubled to fit the string literal: it's becomes it''s.
            return Sql.LiteralExpr(Sql.NlString(node.Text.Replace("'", "''")));
        }

        public SqlExpr? VisitMarker(DynamicSqlMarker node)
        {
            return this.owner.BuildMarkerOperand(node);
        }
    }

    private sealed class BareVarHintFinder : IDynamicSqlNodeVisitor<string?>
    {
        public string? VisitLiteral(DynamicSqlLiteral node) => null;

        public string? VisitMarker(DynamicSqlMarker node)
        {
            // A named hint is returned at once, without searching below it.
            if (node.IsBareVarHint && !string.IsNullOrEmpty(node.Name))
            {
                return node.Name;
            }

            foreach (var child in node.Children)
            {
                if (child.Accept(this) is { } nestedName)
                {
                    return nestedName;
                }
            }

            return null;
        }
    }

    private sealed class SingleMarkerFinder : IDynamicSqlNodeVisitor<bool>
    {
        public DynamicSqlMarker? Candidate { get; private set; }

        public bool VisitLiteral(DynamicSqlLiteral node)
        {
            // A literal passes only if it is empty or holds just whitespace and ';'.
            return IsTrivialText(node.Text);
        }

        public bool VisitMarker(DynamicSqlMarker node)
        {
            // A second marker fails the search, so FindSoleMarkerChild returns null.
            if (this.Candidate is not null)
            {
                return false;
            }

            this.Candidate = node;
            return true;
        }

        private static bool IsTrivialText(string text)
        {
            return string.IsNullOrEmpty(text)
                || text.All(c => char.IsWhiteSpace(c) || c == ';');
        }
    }
}
