namespace Miberia.Snow.T12ToSnow.Utilities;

using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using SelveDor.Lineage;
using Miberia.T12Data.Sql.Ast;

/// <summary>
/// Reference-level inlining of a projected column whose SELECT-LIST definition is a Teradata
/// display-only picture cast. Wherever a bare reference to such a column is read numerically by
/// its own query, the definition is inlined into that reference:
/// <c>TO_DECIMAL(CA, 15, 2)</c> → <c>TO_DECIMAL((SALES * PRICE), 18, 4)</c> for
/// <c>CAST(TO_CHAR(SALES*PRICE, '###,###.##') AS VARCHAR) CA</c>.
/// </summary>
/// <remarks>
/// Each bare reference is found through <see cref="TdSelectBodyReaderWalker"/>, and its consumer is
/// classified from its own syntax-parent context. The definition is reproduced only for a plain
/// column self-reference («CA = CAST(CA AS …)») or an operand built from inlinable functions and
/// non-alias names. Nodes that re-bind names — subqueries, select bodies — refuse inlining.
/// </remarks>
public static class TdPictureProjectionReferenceInliner
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>Names whose argument the definition may cross-inline through.</summary>
    private static readonly HashSet<string> InlinableFunctionNames =
        new(System.StringComparer.OrdinalIgnoreCase) { "SUM", "MIN", "MAX", "AVG", "COUNT", "ABS", "COALESCE", "ZEROIFNULL", "NULLIFZERO" };

    /// <summary>Value-coercion wrappers that stay a "number reader" across to their own operand.</summary>
    private static readonly HashSet<string> NumericArgumentFunctionNames =
        new(System.StringComparer.OrdinalIgnoreCase) { "ZEROIFNULL", "NULLIFZERO" };

    /// <summary>
    /// Marks the inlinable projection columns and registers the replacement operands of their
    /// numerically read references.
    /// </summary>
    /// <param name="readsNoOuterQuery">
    /// Marks the dependent-subquery shape, where a bare reference to the body's column may otherwise
    /// be a correlated reference; the name then must NOT be a column of any row-source element.
    /// </param>
    public static void Decorate(SqlSelectBody body, bool readsNoOuterQuery, IAnsiSymbolResolver resolver, IDecorable instance)
    {
        // Under DISTINCT or UNIQUE the formatted text decides which rows are duplicates, so
        // putting back the numeric calculation could change the result rows; such bodies are
        // skipped entirely.
        if (!KeepsEveryRow(body))
        {
            return;
        }

        HashSet<string> aliasNames = TdSelectBodyReaderWalker.AliasNames(body);

        for (int columnIndex = 0; columnIndex < body.Columns.Count; columnIndex++)
        {
            if (body.Columns[columnIndex] is not SqlExprAlias column
                || !TdDecorations.IsProjectedColumnReferencedByQuery(column, instance))
            {
                continue;
            }

            SqlExpr? operand = PictureOperand(column);
            if (operand is null)
            {
                continue;
            }

            string aliasName = TdIdentifierComparer.Canonicalize(column.GetAliasName());

            // A single-name operand reading the column's own name is a reference TO this
            // projected column; any other operand falls to the operand-class gate below.
            bool referencesSelf = IsSelfNamedColumn(operand, aliasName) || readsNoOuterQuery && IsNameOfNoRowSourceColumn(body, aliasName, resolver);
            // An empty canonical alias cannot be matched against references, so the column is
            // skipped.
            if (aliasName.Length == 0 || !referencesSelf || !IsInlinableOperand(operand, aliasName, aliasNames, body))
            {
                continue;
            }

            var references = new List<SqlSingleNameExpr>();
            // ORDER BY / GROUP BY ordinals are 1-based, so the column at index 0 is named by
            // ordinal 1; a positional key equal to this value names this column.
            int keyOrdinal = columnIndex + 1;
            if (!TdSelectBodyReaderWalker.TryWalk(
                    body,
                    columnIndex,
                    (node, ancestors) => CollectNumericReader(node, ancestors, keyOrdinal, aliasName, resolver, instance, references))
                || references.Count == 0)
            {
                continue;
            }

            // A null result for a self-named operand means no single table factor qualifier could
            // be built, and the column is then left alone.
            SqlExpr? inlined = InlinedOperand(body, operand, aliasName);
            if (inlined is null)
            {
                continue;
            }

            // The column is marked only once at least one reference will receive the operand, so
            // the mark never appears without a registered replacement.
            TdDecorations.SetPictureProjectionReferencesInlined(column, instance);
            foreach (SqlSingleNameExpr reference in references)
            {
                TdDecorations.SetInlinedPictureProjectionOperand(reference, instance, inlined);
            }
        }
    }

    /// <summary>
    /// The defining cast's operand, or null when the column is not this pass's inlinable candidate.
    /// </summary>
    public static SqlExpr? PictureOperand(SqlExprAlias column)
        => PictureCast(column)?.Expr;

    /// <summary>
    /// The column's defining picture CAST: a data-attribute cast that is not a companion attribute
    /// of a type conversion and whose format is a numeric display picture; otherwise null.
    /// </summary>
    public static TdCast? PictureCast(SqlExprAlias column)
    {
        if (CastSpecificationUtils.UnwrapSingleElementParentheses(column.Expr) is TdCast cast
            && cast.CastArgument?.CastNode is TdCastArgumentByDataAttribute
            && !TdFormatCastConsumer.IsCompanionAttributeOfTypeConversion(cast)
            && TdColumnFormatHelper.IsNumericDisplayPicture(CastSpecificationUtils.ObtainCastFormat(cast)))
        {
            return cast;
        }

        return null;
    }

    /// <summary>Case-insensitive single-name identity (quoted or not).</summary>
    public static bool NameIs(SqlSingleNameExpr name, string expected)
        => TdIdentifierComparer.Instance.Equals(name.Name.Text, expected);

    /// <summary>True when <paramref name="operand"/> is a bare name equal to the column's own name.</summary>
    public static bool IsSelfNamedColumn(SqlExpr operand, string aliasName)
        => CastSpecificationUtils.UnwrapSingleElementParentheses(operand) is SqlSingleNameExpr name && NameIs(name, aliasName);

    /// <summary>
    /// The select body's single plain table factor — the row source a name-only reference
    /// resolves against — or null for any other from-clause shape (joins, derived sources).
    /// </summary>
    public static SqlTableOrQueryFactor? SingleTableFactor(SqlSelectBody body)
    {
        Sequence<SqlFromElement, SqlComma>? tables = body.FromClause?.Tables;
        return tables is { Count: 1 } ? tables[0] as SqlTableOrQueryFactor : null;
    }

    /// <summary>
    /// The replacement operand a converted single-name reference receives: for a self-named operand
    /// a qualified reference to the single table factor's source column (a bare name could
    /// re-resolve to the projection alias); a binary operation in parentheses; otherwise the
    /// operand itself.
    /// </summary>
    private static SqlExpr? InlinedOperand(SqlSelectBody body, SqlExpr operand, string aliasName)
    {
        if (IsSelfNamedColumn(operand, aliasName))
        {
            return QualifiedSelfNamedReference(body, operand);
        }

        // A binary operation is wrapped in parentheses so the operator it is placed under cannot
        // rebind it; for example, SALES*PRICE inside X / CA becomes X / (SALES*PRICE).
        return operand is SqlBinaryOperation ? Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(operand)) : operand;
    }

    private static SqlExpr? QualifiedSelfNamedReference(SqlSelectBody body, SqlExpr operand)
    {
        if (SingleTableFactor(body) is { } factor && CastSpecificationUtils.UnwrapSingleElementParentheses(operand) is SqlSingleNameExpr operandName)
        {
            SqlExprName qualifier = factor.TableOrQuery.ToNameExpr();
            // A correlation name hides the table name, so the qualifier must be the correlation
            // name when there is one.
            if (factor.HasOptionType<SqlAsCorrelationName>())
            {
                qualifier = factor.GetOption<SqlAsCorrelationName>().CorrelationName.Value.ToNameExpr();
            }

            // The reference gets a fresh identifier built from the operand's name text rather than
            // reusing the operand node itself.
            return Sql.QualifiedNameExpr(qualifier, Sql.SingleNameExpr(Sql.Ident(operandName.Name.Text)));
        }

        return null;
    }

    /// <summary>
    /// True when the body returns EVERY row (no DISTINCT / UNIQUE set quantifier).
    /// </summary>
    private static bool KeepsEveryRow(SqlSelectBody body)
    {
        foreach (ISqlSelectBodyStartOption option in body.StartOptions)
        {
            // An explicit ALL keeps every row, just as having no quantifier does.
            if (option is SqlSetQuantifier quantifier && quantifier is not SqlSetQuantifierAll)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when the name is a column of no FROM element. The probe answers false when the from
    /// clause is empty or any element is of unknown shape, a derivation with a column-name list or
    /// hidden columns, or a table without known columns.
    /// </summary>
    private static bool IsNameOfNoRowSourceColumn(SqlSelectBody body, string name, IAnsiSymbolResolver resolver)
    {
        Sequence<SqlFromElement, SqlComma>? tables = body.FromClause?.Tables;
        // With no FROM clause the absence of a row-source column cannot be established, so the
        // answer is false.
        if (tables is not { Count: > 0 })
        {
            return false;
        }

        foreach (SqlFromElement element in tables)
        {
            if (!IsRowSourceWithoutColumn(element, name, resolver))
            {
                return false;
            }
        }

        return true;
    }

    private static bool IsRowSourceWithoutColumn(SqlFromElement element, string name, IAnsiSymbolResolver resolver)
    {
        switch (element)
        {
            case SqlJoinedTable join:
                // A join lacks the name only if both sides lack it; a join without a second table
                // reference is judged by its first side alone.
                return IsRowSourceWithoutColumn(join.TableReference, name, resolver)
                    && (join.Join is not { TableReference2.HasValue: true } || IsRowSourceWithoutColumn(join.Join.TableReference2.Value, name, resolver));
            case SqlParenthesizedJoinedTable parenthesized:
                return IsRowSourceWithoutColumn(parenthesized.Element, name, resolver);
            case SqlDerivedTableFactor { DerivedTable: SqlSubQuery { QueryExpression: SqlSelect derivedSelect } } derivedFactor:
                // A column-name list renames the derived columns, so the inner projection names no
                // longer show what the derivation exposes; such a factor fails the probe.
                return !derivedFactor.HasOptionType<SqlColumnNameList>() && IsDerivedBodyWithoutColumn(derivedSelect.SelectBody, name);
            case SqlTableOrQueryFactor { TableOrQuery: var sourceName } sourceFactor:
                // A table whose columns were altered or added is reported as unknown and fails the
                // probe, as does a table that does not resolve to a symbol.
                if (resolver.GetSymbol<ITableSymbol>(sourceName, false) is { HasAlteredColumns: false, HasAddedColumns: false } table)
                {
                    return !HasColumnNamed(table, name);
                }

                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// True when every projected column of the derivation body is statically known NOT to be
    /// <paramref name="name"/> — `*` derivations and columns of unknown name fail the probe.
    /// </summary>
    private static bool IsDerivedBodyWithoutColumn(SqlSelectBody body, string name)
    {
        foreach (SqlExpr column in body.Columns)
        {
            string? columnName = column switch
            {
                ISqlSelectAllColumns { HasAsterisk: true } => null,
                SqlExprAliasBase alias => alias.GetAliasName(),
                SqlSingleNameExpr single => single.Name.Text,
                SqlQualifiedNameExpr { Right: SqlSingleNameExpr { Name: var qualified } } => qualified.Text,
                _ => null,
            };

            // A column whose name cannot be determined might be this name, so it fails the probe
            // just like an actual match.
            if (columnName is null || TdIdentifierComparer.Instance.Equals(columnName, name))
            {
                return false;
            }
        }

        return true;
    }

    private static bool HasColumnNamed(ITableSymbol table, string name)
    {
        foreach (Miberia.Common.SymbolTable.Interfaces.ISymbol symbol in table.Symbols)
        {
            if (symbol is IColumnSymbol column && TdIdentifierComparer.Instance.Equals(column.Name, name))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The operand shapes the definition may be inlined for: a self reference under a single plain
    /// table factor, or an operand holding no query, no select body, only inlinable functions and
    /// no reference to an output name of the body.
    /// </summary>
    private static bool IsInlinableOperand(SqlExpr operand, string aliasName, HashSet<string> aliasNames, SqlSelectBody body)
    {
        if (IsSelfNamedColumn(operand, aliasName))
        {
            // A self-named operand is only resolvable against a single plain table factor.
            return SingleTableFactor(body) is not null;
        }

        var pending = new Stack<Compound>();
        pending.Push(operand);
        while (pending.Count > 0)
        {
            Compound current = pending.Pop();
            switch (current)
            {
                // An operand holding a query or a nested select block re-binds names.
                case var _ when current is ISqlQuery or SqlSelectBody:
                    return false;
                // An unknown function might not accept the operand's expression in place of the
                // alias, so only the listed functions pass; a function without a name is compared
                // as an empty string and fails.
                case SqlFunctionExpr function when !InlinableFunctionNames.Contains(function.GetFunctionName(NameFormat.Simple) ?? string.Empty):
                    return false;
                // A reference to another output name of this body would resolve differently once
                // moved into a different position, so the operand is refused.
                case SqlSingleNameExpr reference when aliasNames.Contains(reference.Name.Text):
                    return false;
                default:
                    // The traversal is iterative with an explicit stack, so it does not recurse
                    // however deeply the operand is nested.
                    foreach (Compound child in current.Children(false))
                    {
                        pending.Push(child);
                    }

                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Walk callback: collects the bare references to the column that their own query reads
    /// numerically. An ORDER BY / GROUP BY ordinal naming the column stops descent; other nodes
    /// descend unresolved.
    /// </summary>
    private static bool? CollectNumericReader(Compound node, List<Compound> ancestors, int keyOrdinal, string aliasName, IAnsiSymbolResolver resolver, IDecorable instance, List<SqlSingleNameExpr> references)
    {
        // A positional literal in ORDER BY or GROUP BY that names this column stops descent there,
        // so nothing beneath it is collected; a literal that does not parse as an integer falls
        // through to the name checks.
        if (ancestors.Count > 0 && (ancestors[0] is SqlOrderBy or SqlGroupBy)
            && node is SqlLiteralExpr positionalLiteral
            && int.TryParse(positionalLiteral.Literal.Text, out int ordinal)
            && ordinal == keyOrdinal)
        {
            return false;
        }

        if (node is not SqlSingleNameExpr reference
            || ancestors.Count > 0 && ancestors[^1] is SqlQualifiedNameExpr
            || !NameIs(reference, aliasName))
        {
            return null;
        }

        // Only a reference its own query reads numerically, and that is no row-source column,
        // receives the inlined definition.
        if (!IsOwnQueryNumericReader(ancestors)
            || TdSqlNameResolution.IsRowSourceColumnReference(reference, resolver, instance))
        {
            return false;
        }

        references.Add(reference);
        return true;
    }

    /// <summary>
    /// True when no ancestor is a select body, query or from clause and the nearest meaningful
    /// syntax parent reads the value numerically.
    /// </summary>
    private static bool IsOwnQueryNumericReader(List<Compound> ancestors)
    {
        // Any select body, query or from clause between the reference and the walk root means the
        // name is bound by a nested scope, not by this body's projection.
        foreach (Compound ancestor in ancestors)
        {
            if (ancestor is SqlSelectBody or ISqlQuery or SqlFromClause)
            {
                return false;
            }
        }

        // The walk gives ancestors outermost first, so the search starts from the last entry, the
        // direct parent, and moves outward past wrappers.
        int index = NearestMeaningfulIndex(ancestors, ancestors.Count - 1);
        return IsNumericReader(ancestors, index);
    }

    /// <summary>
    /// True when the ancestor at <paramref name="consumerIndex"/> reads its operand numerically.
    /// </summary>
    public static bool IsNumericReader(List<Compound> ancestors, int consumerIndex)
    {
        if (consumerIndex < 0)
        {
            return false;
        }

        switch (ancestors[consumerIndex])
        {
            case SqlComparisonOperation or SqlBetweenPredicate or SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod:
            case SqlOrderByValue or SqlOrderBy or SqlGroupBy or SqlGroupingElement:
                return true;
            case SqlFunctionExpr function:
                return NumericArgumentFunctionNames.Contains(function.GetFunctionName(NameFormat.Simple) ?? string.Empty);
            case SqlCastOperand:
                // operand of a containing cast: only a numeric-target cast reads the value
                // numerically.
                int castIndex = NearestMeaningfulIndex(ancestors, consumerIndex - 1);
                return castIndex >= 0
                    && ancestors[castIndex] is SqlCast enclosing
                    && CastSpecificationUtils.IsTargetNumeric(enclosing);
            default:
                return false;
        }
    }

    /// <summary>
    /// The nearest syntax parent that is not a parenthesis, argument or trim-operand wrapper or a
    /// title-only cast; -1 when there is none.
    /// </summary>
    public static int NearestMeaningfulIndex(List<Compound> ancestors, int startIndex)
    {
        for (int index = startIndex; index >= 0; index--)
        {
            // Parentheses, argument wrappers and title-only casts pass the value through
            // unchanged, so the consumer is whatever encloses them.
            if (ancestors[index] is not (SqlParenthesizedExpr or SqlArgumentBase or SqlArgumentList or SqlTrimOperands) && !IsTitleOnlyPhrase(ancestors[index]))
            {
                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// True when the node is a data-attribute cast whose data attributes are all title attributes.
    /// </summary>
    private static bool IsTitleOnlyPhrase(Compound node)
    {
        // A cast with an empty attribute list is not counted as title-only; it is treated as a
        // real consumer.
        if (node is TdCast { CastArgument.CastNode: TdCastArgumentByDataAttribute { DataAttributes: { Count: > 0 } attributes } })
        {
            foreach (TdDataTypeAttribute attribute in attributes)
            {
                if (attribute is not TdTitleDataTypeAttribute)
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }
}
