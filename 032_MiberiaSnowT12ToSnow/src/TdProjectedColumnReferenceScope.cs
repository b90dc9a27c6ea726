/*
 * Finds, for one SELECT body, which projected columns the rest of the query reads, and stores the
 * result as decorations. A visitor brackets each expression with EnterExpression and
 * ExitExpression. References collect on a stack and merge into the enclosing expression. At the
 * outermost level they land on the matching projected column or in clause-wide sets. FROM-clause
 * depth suppresses recording, and summary-clause depth keeps items out of the emitted set. Save
 * compares these sets to mark columns as referenced or read only as numbers, then maps aliases of
 * registered enclosing bodies to a unique bare reference position.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Tracks which columns a projected SELECT body references directly.
/// </summary>
public sealed class TdProjectedColumnReferenceScope
{
    /// <summary />
    public TdProjectedColumnReferenceScope(SqlSelectBody selectBody)
    {
        SelectBody = selectBody;
        // One slot per projected column, all null until ExitExpression finishes that exact column
        // expression at the outermost level.
        for (int i = 0; i < selectBody.Columns.Count; ++i)
            _columnReferences.Add(default);
    }

    /// <summary />
    public SqlSelectBody SelectBody { get; }

    /// <summary />
    public bool IsInFromClause => _fromClauseDepth > 0;

    /// <summary />
    public static StringComparer ColumnNameComparer => StringComparer.OrdinalIgnoreCase;

    /// <summary />
    public static string ColumnNameKey(string name) => CommonUtils.StripIdentifierDelimiters(name ?? string.Empty);

    /// <summary />
    public static string? NameKey(SqlExpr expression)
    {
        if (expression is not SqlExprName name)
            return null;
        return ColumnNameKey(name.GetName());
    }

    /// <summary />
    public void CountNameReference(string nameKey)
    {
        // Keys share counts case-insensitively; OnlyReferencePosition later accepts a key only
        // when its count is exactly 1.
        _nameReferenceCounts[nameKey] = _nameReferenceCounts.GetValueOrDefault(nameKey) + 1;
    }

    /// <summary />
    public void AddFromClauseSelectBody(SqlSelectBody selectBody)
    {
        _fromClauseSelectBodies.Add(selectBody);
    }

    /// <summary />
    public void EnterExpression()
    {
        // Nothing is pushed inside a FROM clause. ExitExpression tests the same depth, so the pair
        // stays balanced only if the depth is unchanged between the two calls.
        if (_fromClauseDepth == 0)
            _expressionReferences.Push(new ProjectedColumnReferences());
    }

    /// <summary />
    public void ExitExpression(SqlExpr expression, bool readsAsNumber)
    {
        if (_fromClauseDepth > 0 || _expressionReferences.Count == 0)
            return;

        ProjectedColumnReferences references = _expressionReferences.Pop();
        // isClauseItem holds for any outermost expression, projected columns included, so a
        // top-level literal like the 2 in ORDER BY 2 records ordinal 2.
        references.Add(expression, readsAsNumber, _expressionReferences.Count == 0);

        // Nested references, the inner expression's own name included, merge into the parent, so
        // the outermost expression holds every name read beneath it.
        if (_expressionReferences.Count > 0)
        {
            _expressionReferences.Peek().UnionWith(references);
            return;
        }

        // Matching is by reference identity, so only the very node stored in SelectBody.Columns
        // counts as a column; an equal-looking copy becomes a clause item.
        int columnIndex = IndexOfColumn(expression);
        if (columnIndex >= 0)
        {
            _columnReferences[columnIndex] = references;
            return;
        }

        // Any other outermost expression is a clause item and always counts as a query reference.
        // Inside a summary clause it stays out of the emitted set, which Save uses to deny the
        // number-only marking.
        _clauseReferences.UnionWith(references);
        if (_summaryClauseDepth == 0)
            _emittedClauseReferences.UnionWith(references);
    }

    private int IndexOfColumn(SqlExpr expression)
    {
        Sequence<SqlExpr, SqlComma> columns = SelectBody.Columns;
        for (int i = 0; i < columns.Count; i++)
        {
            if (ReferenceEquals(columns[i], expression))
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Begins a summary clause.
    /// </summary>
    public void EnterSummaryClause() => _summaryClauseDepth++;

    /// <summary>
    /// Ends a summary clause.
    /// </summary>
    public void ExitSummaryClause()
    {
        // Unmatched exits are ignored, so the depth never goes negative.
        if (_summaryClauseDepth > 0)
            _summaryClauseDepth--;
    }

    /// <summary />
    public void EnterFromClause() => _fromClauseDepth++;

    /// <summary />
    public void ExitFromClause()
    {
        if (_fromClauseDepth > 0)
            _fromClauseDepth--;
    }

    /// <summary>
    /// Resumes recording column references inside a JOIN condition of the outermost FROM clause.
    /// </summary>
    public void EnterJoinCondition()
    {
        // The saved depth is restored on exit. Only a join in the outermost FROM (depth 1) resumes
        // recording; deeper nested FROM clauses stay suppressed.
        _joinConditionFromClauseDepths.Push(_fromClauseDepth);
        if (_fromClauseDepth == 1)
            _fromClauseDepth = 0;
    }

    /// <summary />
    public void ExitJoinCondition()
    {
        if (_joinConditionFromClauseDepths.Count > 0)
            _fromClauseDepth = _joinConditionFromClauseDepths.Pop();
    }

    /// <summary />
    public void Save(IDecorable instance)
    {
        Dictionary<int, int> ordinalCounts = [];
        Dictionary<string, int> nameCounts = new(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, int> nonNumericNameCounts = new(StringComparer.OrdinalIgnoreCase);
        // References are sets, so each column adds at most one per ordinal or name; two columns
        // both reading x give nameCounts[x] = 2.
        foreach (ProjectedColumnReferences? references in _columnReferences)
            references?.AddCounts(ordinalCounts, nameCounts, nonNumericNameCounts);

        Dictionary<string, int> aliasCounts = CountAliases();
        for (int columnIndex = 0; columnIndex < SelectBody.Columns.Count; ++columnIndex)
        {
            SqlExpr column = SelectBody.Columns[columnIndex];
            ProjectedColumnReferences? references = _columnReferences[columnIndex];
            // A column never recorded is marked referenced and gets no number-only decoration.
            if (references is null)
            {
                TdDecorations.SetProjectedColumnReferencedByQuery(column, instance, true);
                continue;
            }

            int ordinal = columnIndex + 1;
            string alias = AliasOf(column);
            // Referenced means a clause names its 1-based ordinal or alias, or another column
            // reads it. With columns 'a+1 AS x' and 'x*2 AS y', column 1 is referenced because
            // column 2's names contain x.
            bool referencedByQuery = _clauseReferences.Contains(ordinal, alias)
                || references.IsReferencedByAnotherColumn(ordinal, alias, ordinalCounts, nameCounts);
            TdDecorations.SetProjectedColumnReferencedByQuery(column, instance, referencedByQuery);
            // All four tests must pass. The column is referenced, and no emitted clause item names
            // it. Exactly one column uses its alias, and no sibling reads that alias
            // non-numerically. An empty alias counts 0, so it fails the third test.
            if (referencedByQuery
                && !_emittedClauseReferences.Contains(ordinal, alias)
                && aliasCounts.GetValueOrDefault(alias) == 1
                && !references.IsNamedNonNumericallyByAnotherColumn(alias, nonNumericNameCounts))
            {
                TdDecorations.SetProjectedColumnReadOnlyAsNumberBySiblings(column, instance, true);
                // Only 'expr AS alias' columns whose expression, once single-item parentheses are
                // removed, is a TdCast get the cast operand's self-read classification.
                SqlExpr? formattedOperand = FormattedOperandOf(column);
                if (formattedOperand is not null)
                    TdDecorations.SetProjectedColumnSourceAliasSelfRead(
                        column,
                        instance,
                        TdRenderedNumericAliasSubstituter.ClassifySelfRead(formattedOperand, alias));
            }
        }
        SaveFromClauseColumnReferencePositions(instance);
    }

    private void SaveFromClauseColumnReferencePositions(IDecorable instance)
    {
        if (_fromClauseSelectBodies.Count == 0)
            return;

        Dictionary<string, int> bareReferencePositions = BareReferencePositions();
        foreach (SqlSelectBody enclosingSelectBody in _fromClauseSelectBodies)
        {
            foreach (SqlExpr enclosingColumn in enclosingSelectBody.Columns)
            {
                if (enclosingColumn is not SqlExprAliasBase aliased)
                    continue;
                string alias = ColumnNameKey(aliased.GetAliasName());
                // Aliases stripping to an empty key get no decoration. Every other aliased column
                // gets a position or -1.
                if (alias is not { Length: > 0 })
                    continue;
                TdDecorations.SetEnclosingQueryBareReferencePosition(
                    enclosingColumn,
                    instance,
                    OnlyReferencePosition(alias, bareReferencePositions));
            }
        }
    }

    private Dictionary<string, int> BareReferencePositions()
    {
        Dictionary<string, int> positions = new(ColumnNameComparer);
        Sequence<SqlExpr, SqlComma> columns = SelectBody.Columns;
        // With any asterisk projection the map is empty, so every enclosing alias gets -1.
        if (columns.Any(column => column is ISqlSelectAllColumns { HasAsterisk: true }))
            return positions;

        for (int i = 0; i < columns.Count; i++)
        {
            string? alias = BareReferenceKey(columns[i]);
            if (alias is { Length: > 0 })
                positions.TryAdd(alias, i);
        }
        return positions;
    }

    private int OnlyReferencePosition(string alias, Dictionary<string, int> bareReferencePositions)
    {
        // For example, a name counted twice, or counted once with no bare projection, gives -1.
        return _nameReferenceCounts.GetValueOrDefault(alias) == 1 && bareReferencePositions.TryGetValue(alias, out int position)
            ? position
            : -1;
    }

    /// <summary>
    /// Recognizes a bare column or one-part qualified column projection.
    /// </summary>
    public static bool TryGetBareReference(
        SqlExpr item,
        out SqlSingleNameExpr? qualifier,
        [NotNullWhen(true)] out SqlSingleNameExpr? column)
    {
        qualifier = null;
        column = null;
        // The alias is unwrapped first, so 't.c AS d' gives qualifier t and column c. A qualified
        // name whose two parts are not both single names returns false with both outputs null.
        SqlExpr candidate = item is SqlExprAliasBase { Expr: { } expr } ? expr : item;
        if (candidate is SqlSingleNameExpr singleName)
        {
            column = singleName;
            return true;
        }
        if (candidate is SqlQualifiedNameExpr { Left: SqlSingleNameExpr left, Right: SqlSingleNameExpr right })
        {
            qualifier = left;
            column = right;
            return true;
        }
        return false;
    }

    private static string? BareReferenceKey(SqlExpr item)
    {
        if (!TryGetBareReference(item, out _, out SqlSingleNameExpr? column))
            return null;
        return ColumnNameKey(column.GetName());
    }

    private static SqlExpr? FormattedOperandOf(SqlExpr column)
    {
        // Only SqlExprAlias qualifies here, and the result is the cast's operand, not the cast
        // itself.
        if (column is not SqlExprAlias { Expr: var expression })
            return null;

        while (expression is SqlParenthesizedExpr { Expr: { Count: 1 } } parenthesized)
            expression = parenthesized.Expr![0];

        return expression is Miberia.T12Data.Sql.Ast.TdCast cast ? cast.Expr : null;
    }

    private static string AliasOf(SqlExpr column)
    {
        if (column is not SqlExprAliasBase aliased)
            return string.Empty;
        return CommonUtils.StripIdentifierDelimiters(aliased.GetAliasName() ?? string.Empty);
    }

    private Dictionary<string, int> CountAliases()
    {
        Dictionary<string, int> counts = new(StringComparer.OrdinalIgnoreCase);
        foreach (SqlExpr column in SelectBody.Columns)
        {
            string alias = AliasOf(column);
            // Alias counting ignores case, so 'X' and 'x' count as one alias used twice, which
            // blocks the number-only marking for both columns.
            if (alias.Length > 0)
                counts[alias] = counts.GetValueOrDefault(alias) + 1;
        }
        return counts;
    }

    /// <summary>
    /// Describes what one expression reads: outermost integer literals as ordinals, every name, and
    /// the names read in a non-numeric context.
    /// </summary>
    private sealed class ProjectedColumnReferences
    {
        public void Add(SqlExpr expression, bool readsAsNumber, bool isClauseItem)
        {
            if (isClauseItem
                && expression is SqlLiteralExpr { Literal: { Text: string literal } }
                && int.TryParse(literal, out int ordinal))
            {
                _ordinals.Add(ordinal);
            }
            if (expression is ISqlName name)
            {
                string referencedName = CommonUtils.StripIdentifierDelimiters(name.GetName() ?? string.Empty);
                _names.Add(referencedName);
                if (!readsAsNumber)
                    _nonNumericNames.Add(referencedName);
            }
        }

        public bool Contains(int ordinal, string alias)
        {
            return _ordinals.Contains(ordinal) || alias.Length > 0 && _names.Contains(alias);
        }

        public void UnionWith(ProjectedColumnReferences references)
        {
            _ordinals.UnionWith(references._ordinals);
            _names.UnionWith(references._names);
            _nonNumericNames.UnionWith(references._nonNumericNames);
        }

        public void AddCounts(
            Dictionary<int, int> ordinalCounts,
            Dictionary<string, int> nameCounts,
            Dictionary<string, int> nonNumericNameCounts)
        {
            foreach (int ordinal in _ordinals)
                ordinalCounts[ordinal] = ordinalCounts.GetValueOrDefault(ordinal) + 1;
            foreach (string name in _names)
                nameCounts[name] = nameCounts.GetValueOrDefault(name) + 1;
            foreach (string name in _nonNumericNames)
                nonNumericNameCounts[name] = nonNumericNameCounts.GetValueOrDefault(name) + 1;
        }

        public bool IsReferencedByAnotherColumn(
            int ordinal,
            string alias,
            Dictionary<int, int> ordinalCounts,
            Dictionary<string, int> nameCounts)
        {
            return IsOrdinalReadByAnotherColumn(ordinal, ordinalCounts)
                || IsNamedByAnotherColumn(alias, nameCounts, _names);
        }

        public bool IsNamedNonNumericallyByAnotherColumn(
            string alias,
            Dictionary<string, int> nonNumericNameCounts)
        {
            return IsNamedByAnotherColumn(alias, nonNumericNameCounts, _nonNumericNames);
        }

        private static bool IsNamedByAnotherColumn(
            string alias,
            Dictionary<string, int> nameCounts,
            HashSet<string> ownNames)
        {
            if (alias.Length == 0)
                return false;
            // The column's own read is subtracted: nameCounts[x] = 2 with x in ownNames gives 2 >
            // 1, so another column reads x.
            int ownCount = ownNames.Contains(alias) ? 1 : 0;
            return nameCounts.GetValueOrDefault(alias) > ownCount;
        }

        private bool IsOrdinalReadByAnotherColumn(int ordinal, Dictionary<int, int> ordinalCounts)
        {
            // A column that is itself the literal 1 does not make column 1 referenced, since its
            // own ordinal cancels out.
            int ownCount = _ordinals.Contains(ordinal) ? 1 : 0;
            return ordinalCounts.GetValueOrDefault(ordinal) > ownCount;
        }

        private readonly HashSet<int> _ordinals = [];
        private readonly HashSet<string> _names = new(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _nonNumericNames = new(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A null entry means that column's outermost expression never reached ExitExpression.
    /// </summary>
    private readonly List<ProjectedColumnReferences?> _columnReferences = [];
    private readonly Dictionary<string, int> _nameReferenceCounts = new(ColumnNameComparer);
    private readonly List<SqlSelectBody> _fromClauseSelectBodies = [];
    /// <summary>
    /// The emitted set receives only the clause items outside summary clauses, so it is always a
    /// subset of this one.
    /// </summary>
    private readonly ProjectedColumnReferences _clauseReferences = new();
    private readonly ProjectedColumnReferences _emittedClauseReferences = new();
    private readonly Stack<ProjectedColumnReferences> _expressionReferences = new();
    private readonly Stack<int> _joinConditionFromClauseDepths = new();
    private int _fromClauseDepth;
    private int _summaryClauseDepth;
}
