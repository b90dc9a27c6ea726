using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Per-node decoration helpers for cached <c>sysindexes</c> filter verdicts.
/// </summary>
public static class TSqlSysindexesObjectIdDecorations
{
    /// <summary>
    /// Decoration key under which a comparison's <c>sysindexes</c> filter verdict is cached per instance.
    /// </summary>
    private const long SysindexesObjectIdVerdictKey = 639293472000000001L;

    /// <summary>
    /// Caches the <c>sysindexes</c> filter verdict for a comparison under the given instance.
    /// </summary>
    /// <param name="node">The source comparison node.</param>
    /// <param name="verdict">The verdict to cache.</param>
    /// <param name="instance">The transformer instance owning the decoration.</param>
    public static void SetSysindexesObjectIdVerdict(
        this SqlEql node,
        TSqlSysindexesObjectIdVerdict verdict,
        IDecorable instance)
    {
        node.SetDecoration(instance, SysindexesObjectIdVerdictKey, verdict);
    }

    /// <summary>
    /// Returns the cached <c>sysindexes</c> filter verdict for a comparison, or <c>null</c> when none exists.
    /// </summary>
    /// <param name="node">The source comparison node.</param>
    /// <param name="instance">The transformer instance owning the decoration.</param>
    public static TSqlSysindexesObjectIdVerdict? GetSysindexesObjectIdVerdict(this SqlEql node, IDecorable instance)
    {
        return node.GetDecoration(instance, SysindexesObjectIdVerdictKey, (TSqlSysindexesObjectIdVerdict?)null);
    }
}

/// <summary>
/// Shared recognizer for <c>sysindexes</c> point predicates that mean "the table backing
/// <c>OBJECT_ID('literal')</c>": the system-metadata query-builder idiom
/// <c>WHERE id = OBJECT_ID('dbo.t')</c>. <see cref="TSqlSysindexesObjectIdReplacer"/> translates the
/// recognition into a schema/table name match, and <see cref="TSqlSysindexesIndexNameFilterReplacer"/>
/// uses it to accept an index-name filter beside such a conjunct.
/// </summary>
[Export(typeof(ITSqlSysindexesObjectIdPredicate))]
public class TSqlSysindexesObjectIdPredicate : ITSqlSysindexesObjectIdPredicate
{
    private const string SysindexesViewName = "sysindexes";
    private const string IdColumnName = "id";
    private const string NameColumnName = "name";
    private const int SchemaQualifiedPartCount = 2;

    /// <summary>
    /// Source catalog mapping used to recognize the builtin <c>sysindexes</c> view.
    /// </summary>
    private readonly ISystemCatalogMapper systemCatalogMapper;

    /// <summary>
    /// Target-language reserved-keyword authority. A reserved-word qualifier is not written
    /// verbatim by the emitter, so it is declined.
    /// </summary>
    private readonly IReservedKeywordsInformation reservedKeywords;

    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlSysindexesObjectIdPredicate"/> class.
    /// </summary>
    /// <param name="systemCatalogMapper">Source catalog mapping.</param>
    /// <param name="reservedKeywords">Target-language reserved-keyword authority.</param>
    [ImportingConstructor]
    public TSqlSysindexesObjectIdPredicate(
        ISystemCatalogMapper systemCatalogMapper,
        [Import("SnowflakeReservedKeywords")] IReservedKeywordsInformation reservedKeywords)
    {
        this.systemCatalogMapper = systemCatalogMapper;
        this.reservedKeywords = reservedKeywords;
    }

    /// <inheritdoc />
    public bool IsMatch(SqlEql comparison, TSqlToSnowContext ctx)
    {
        return TryRead(comparison, ctx, out _, out _, out _);
    }

    /// <inheritdoc />
    public bool TryRead(
        SqlEql comparison,
        TSqlToSnowContext ctx,
        out string schemaName,
        out string tableName,
        out string qualifier)
    {
        // Every output stays empty whenever the comparison is declined.
        schemaName = string.Empty;
        tableName = string.Empty;
        qualifier = string.Empty;

        // TryGetOperands returning true already implies both operands are non-null. The extra
        // tests only narrow the nullable types for the compiler.
        if (!TryGetOperands(comparison, out var column, out var objectIdCall) || column is null || objectIdCall is null)
        {
            return false;
        }

        var verdict = GetOrDecide(
            comparison,
            column,
            objectIdCall,
            ctx,
            // Lazy: the verdict is cached per instance, so the row-filter question is asked only
            // when no verdict has been cached yet.
            isRowFilter: () => TSqlSystemObjectKindObjectIdPredicate.IsRowFilterCondition(comparison, ctx));
        schemaName = verdict.SchemaName;
        tableName = verdict.TableName;
        qualifier = verdict.Qualifier;
        return verdict.IsMatch;
    }

    /// <inheritdoc />
    public bool TryReadIndexNameFilter(
        SqlEql comparison,
        TSqlToSnowContext ctx,
        out string indexName,
        out string qualifier)
    {
        indexName = string.Empty;
        qualifier = string.Empty;

        // A single-name column must bind to sysindexes; a qualified one is checked against the
        // sibling's source qualifier below.
        if (!TryGetIndexNameOperands(comparison, out var column, out var columnQualifier, out var literalName)
            || !TSqlSystemObjectKindObjectIdPredicate.IsRowFilterCondition(comparison, ctx)
            || column is not null
            && !BindsToSysindexes(column, ctx, out _))
        {
            return false;
        }

        // The first sibling identity conjunct that matches and agrees on the source wins. If there
        // are no siblings, or none qualifies, the result is false.
        foreach (var sibling in SiblingConjuncts(comparison, ctx))
        {
            if (sibling is not SqlEql siblingComparison
                || !TryGetOperands(siblingComparison, out var siblingColumn, out var siblingObjectIdCall)
                || siblingColumn is null
                || siblingObjectIdCall is null)
            {
                continue;
            }

            var verdict = GetOrDecide(
                siblingComparison,
                siblingColumn,
                siblingObjectIdCall,
                ctx,
                // The comparison itself was already checked as a row filter above, so the
                // sibling's verdict is decided without that guard.
                isRowFilter: static () => true);
            // A sibling that is not a usable `id = OBJECT_ID('schema.table')` filter cannot vouch
            // for the name filter.
            if (!verdict.IsMatch)
            {
                continue;
            }

            // A single-name column was bound above; a qualified one must name the recognized
            // sysindexes source.
            if ((column is null && !string.IsNullOrEmpty(verdict.Qualifier)
                 && TSqlSystemTablesUtilities.IdentifierComparer.Equals(columnQualifier, verdict.Qualifier))
                || (column is not null))
            {
                // An unqualified column is accepted on any matching sibling. A qualified one needs
                // a non-empty sibling qualifier equal to its own. So `i.NAME` beside an unaliased
                // `FROM sysindexes` is declined.
                indexName = literalName;
                qualifier = verdict.Qualifier;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the comparison's cached <c>sysindexes</c> filter verdict, deciding it on first use.
    /// The decision is cached per transformer instance. The caller supplies the question that
    /// guards the identity path ("is this comparison a row filter of its query"), so both paths
    /// can share the decision.
    /// </summary>
    private TSqlSysindexesObjectIdVerdict GetOrDecide(
        SqlEql comparison,
        TSqlSingleNameExpr column,
        SqlFunctionExpr objectIdCall,
        TSqlToSnowContext ctx,
        Func<bool> isRowFilter)
    {
        // A null result means nothing has been decided for this instance yet. Both matching and
        // non-matching verdicts are cached, so a declined comparison is not re-examined.
        var verdict = comparison.GetSysindexesObjectIdVerdict(ctx.ItemInstance);
        if (verdict is null)
        {
            // isRowFilter is invoked only here, on a cache miss.
            verdict = Decide(comparison, column, objectIdCall, ctx, isRowFilter.Invoke());
            comparison.SetSysindexesObjectIdVerdict(verdict, ctx.ItemInstance);
        }

        return verdict;
    }

    /// <summary>
    /// Decides, uncached, whether a recognized comparison is a retargetable <c>sysindexes</c> row
    /// filter: the literal and binding facts, plus the question that guards the identity path.
    /// </summary>
    private TSqlSysindexesObjectIdVerdict Decide(
        SqlEql comparison,
        TSqlSingleNameExpr column,
        SqlFunctionExpr objectIdCall,
        TSqlToSnowContext ctx,
        bool isRowFilter)
    {
        var verdict = new TSqlSysindexesObjectIdVerdict();
        // Any failing test yields a non-matching verdict. Names and qualifier are filled only on a
        // full match.
        if (!TryReadLiteralName(objectIdCall, ctx, out var schemaName, out var tableName)
            || !isRowFilter
            || !BindsToSysindexes(column, ctx, out var selectBody)
            || !TryReadQualifier(selectBody, ctx, out var qualifier))
        {
            verdict.IsMatch = false;
            return verdict;
        }

        verdict.IsMatch = true;
        verdict.SchemaName = schemaName;
        verdict.TableName = tableName;
        verdict.Qualifier = qualifier;
        return verdict;
    }

    /// <summary>
    /// Extracts the <c>id</c> column and <c>OBJECT_ID</c> call from either operand order.
    /// </summary>
    private static bool TryGetOperands(SqlEql comparison, out TSqlSingleNameExpr? column, out SqlFunctionExpr? objectIdCall)
    {
        (column, objectIdCall) = comparison.Left switch
        {
            TSqlSingleNameExpr left when comparison.Right is SqlFunctionExpr right && IsIdColumn(left)
                => (left, right),
            SqlFunctionExpr left when comparison.Right is TSqlSingleNameExpr right && IsIdColumn(right)
                => (right, left),
            _ => (null, null),
        };

        // The call must be OBJECT_ID with exactly one argument, compared case-insensitively. A
        // two-argument form such as `OBJECT_ID('dbo.t', 'U')` is declined.
        return column is not null
               && objectIdCall?.ArgumentList?.Arguments is { Count: 1 }
               && objectIdCall.GetFunctionName(NameFormat.BeautifyIdentifiers)
                   .Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns whether a column reference resolves to a part named <c>id</c>.
    /// </summary>
    private static bool IsIdColumn(TSqlSingleNameExpr column)
    {
        return TSqlSystemTablesUtilities.IdentifierComparer.Equals(column.GetName(NameFormat.AsIs), IdColumnName);
    }

    /// <summary>
    /// Extracts the <c>NAME</c> column and the string literal from either operand order of an
    /// <c>=</c> comparison (<c>NAME = 'obj_name'</c> or <c>'obj_name' = NAME</c>) for the
    /// index-name point-filter rewrite. The name column's optional single-part source qualifier is
    /// reported alongside, empty for an unqualified name.
    /// </summary>
    private static bool TryGetIndexNameOperands(
        SqlEql comparison,
        out TSqlSingleNameExpr? column,
        out string columnQualifier,
        out string literalName)
    {
        column = null;
        columnQualifier = string.Empty;
        literalName = string.Empty;

        SqlExpr? literal;
        // The left operand is tried first. If both sides are NAME references, the right side must
        // still read as a string literal, so the comparison is declined.
        if (IsNameColumn(comparison.Left, out column, out columnQualifier))
        {
            literal = comparison.Right;
        }
        else if (IsNameColumn(comparison.Right, out column, out columnQualifier))
        {
            literal = comparison.Left;
        }
        else
        {
            return false;
        }

        // The other operand must read as a string literal. Its text becomes the index name.
        return TSqlStringLiteral.TryGetValue(literal, out literalName);
    }

    /// <summary>
    /// Returns whether an operand is a <c>NAME</c> reference: a single-part <c>NAME</c>, reported
    /// through <paramref name="column"/> with an empty qualifier, or an <c>alias.NAME</c> reference
    /// whose single-part qualifier is reported through <paramref name="columnQualifier"/>.
    /// </summary>
    private static bool IsNameColumn(SqlExpr operand, out TSqlSingleNameExpr? column, out string columnQualifier)
    {
        column = null;
        columnQualifier = string.Empty;

        switch (operand)
        {
            case TSqlSingleNameExpr singleName when IsNameColumnName(singleName.GetName(NameFormat.AsIs)):
                column = singleName;
                return true;

            // The qualified-name shape (`a.NAME`): the final part names the column and the
            // single-part prefix is its qualifier; a multi-part prefix is declined.
            case TSqlQualifiedNameExpr qualifiedName
                when IsNameColumnName(qualifiedName.Right.GetName(NameFormat.BeautifyIdentifiers))
                     && qualifiedName.Left is not SqlQualifiedNameExprBase:
                columnQualifier = qualifiedName.Left.GetName(NameFormat.AsIs);
                // A qualified reference with an empty prefix name is treated as no match.
                return !string.IsNullOrEmpty(columnQualifier);

            default:
                return false;
        }
    }

    /// <summary>
    /// Returns whether an unqualified column name is the <c>NAME</c> catalog column.
    /// </summary>
    private static bool IsNameColumnName(string columnName)
    {
        return TSqlSystemTablesUtilities.IdentifierComparer.Equals(columnName, NameColumnName);
    }

    /// <summary>
    /// Returns the conjuncts of the chain of <c>AND</c> and parenthesized expressions that
    /// encloses the comparison. The comparison itself is not yielded.
    /// </summary>
    private static IEnumerable<SqlExpr> SiblingConjuncts(SqlEql comparison, TSqlToSnowContext ctx)
    {
        // Only the contiguous boolean chain around the comparison is climbed; walking further out
        // would reach enclosing query filters and let their siblings bless this comparison.
        SqlExpr chainRoot = comparison;
        var isNearestAncestor = true;
        foreach (var ancestor in ctx.GetParents())
        {
            // The parent sequence may start with the comparison itself. Only that leading entry is
            // skipped.
            if (isNearestAncestor && ReferenceEquals(ancestor, comparison))
            {
                continue;
            }

            isNearestAncestor = false;
            if (ancestor is not SqlExpr ancestorExpr
                || ancestorExpr is not (SqlAnd or SqlParenthesizedExpr or SqlParenthesizedBooleanValueExpression))
            {
                // Climbing stops at the first ancestor that is not AND or parentheses, such as an
                // OR or the WHERE clause itself. For example, in `a OR (id = OBJECT_ID('dbo.t')
                // AND NAME = 'x')` only the parenthesized AND is searched.
                break;
            }

            chainRoot = ancestorExpr;
        }

        var stack = new Stack<SqlExpr>();
        stack.Push(chainRoot);

        while (stack.Count > 0)
        {
            switch (stack.Pop().GetExpr())
            {
                case SqlAnd andExpression:
                    // Right is pushed before left so that conjuncts come out in source order, left
                    // to right.
                    stack.Push(andExpression.Right);
                    stack.Push(andExpression.Left);
                    break;
                case SqlParenthesizedBooleanValueExpression parenthesized:
                    stack.Push(parenthesized.BooleanValueExpression);
                    break;
                // The comparison is matched by reference, so an identical-looking copy elsewhere
                // in the chain is still yielded.
                case var self when ReferenceEquals(self, comparison):
                    break;
                case var conjunct:
                    yield return conjunct;
                    break;
            }
        }
    }

    /// <summary>
    /// Reads the two-part schema-qualified literal name supplied to <c>OBJECT_ID</c> and
    /// declines builtin catalog objects, whose output is not the user table.
    /// </summary>
    private static bool TryReadLiteralName(
        SqlFunctionExpr objectIdCall,
        TSqlToSnowContext ctx,
        out string schemaPart,
        out string objectPart)
    {
        schemaPart = string.Empty;
        objectPart = string.Empty;

        if (!TSqlStringLiteral.TryGetValue(
                FunctionArgumentUtils.GetExpression(objectIdCall.ArgumentList.Arguments[0]),
                out var literalText))
        {
            return false;
        }

        // Quoted identifiers in the literal are declined.
        if (literalText.Contains('"'))
        {
            // A literal containing a double quote is declined before splitting.
            return false;
        }

        var nameParts = TSqlObjectIdNameParts.Split(literalText);
        // Exactly two parts are required. For example, 'dbo.t' gives schema dbo and object t,
        // while 't' or 'db.dbo.t' is declined.
        if (nameParts.Count != SchemaQualifiedPartCount
            || !TSqlObjectIdNameParts.TryReadSchemaAndObject(nameParts, out schemaPart, out objectPart))
        {
            return false;
        }

        // The name is looked up as "schema.object". If the symbol cannot be resolved, the name is
        // still accepted; only a known builtin element is declined.
        var symbol = ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(
            string.Concat(schemaPart, ".", objectPart));
        if (symbol?.IsBuiltInElement == true)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns whether the comparison's single-name <paramref name="column"/> binds, through the
    /// symbol table, to the builtin <c>sysindexes</c> view as a source of the nearest enclosing
    /// query body, which is returned through <paramref name="nearestSelect"/>, and whether that
    /// body reads the current database.
    /// </summary>
    private bool BindsToSysindexes(
        TSqlSingleNameExpr column,
        TSqlToSnowContext ctx,
        [NotNullWhen(true)] out SqlSelectBody? nearestSelect)
    {
        nearestSelect = null;
        var columnName = column.GetName(NameFormat.AsIs);
        if (ctx.SymbolResolver?.GetSymbol<IColumnSymbol>(columnName)?.Parent
            is not IDdlSymbol parentSymbol
            || !TSqlSystemCatalogObject.IsBuiltinSysObject(parentSymbol, SysindexesViewName, systemCatalogMapper))
        {
            return false;
        }

        // This is the nearest enclosing query body, not the outermost one. The binding scope below
        // must be this exact body, so a column bound by an outer query is declined.
        nearestSelect = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);

        // The column must resolve to a builtin system source of the nearest enclosing query body.
        return SystemColumnSourceScope.ResolveBinding(ctx, systemCatalogMapper, string.Empty, columnName, out var bindingScope)
               == SystemColumnSourceScope.SystemColumnBinding.BuiltinSystemSource
               && nearestSelect is not null
               && ReferenceEquals(bindingScope, nearestSelect)
               && ReadsCurrentDatabase(nearestSelect);
    }

    /// <summary>
    /// Reads the emitted source qualifier for the matched <c>sysindexes</c> source, declining
    /// multi-source reads where an unqualified name is genuinely ambiguous. Only emitted-as-written
    /// qualifier spellings are surfaced: qualifier text the emitter rewrites or quotes would not
    /// match the verbatim qualifier write on the emitted side.
    /// </summary>
    private bool TryReadQualifier(SqlSelectBody selectBody, TSqlToSnowContext ctx, out string qualifier)
    {
        qualifier = string.Empty;

        // Exactly one direct FROM source must be the builtin sysindexes view.
        if (SystemColumnSourceScope.DirectFromDdlFactors(selectBody, ctx.SymbolResolver)
                .Where(source => TSqlSystemCatalogObject.IsBuiltinSysObject(source.Item2, SysindexesViewName, systemCatalogMapper))
                .Select(static source => source.Item1)
                .ToList() is not [var matchedSource])
        {
            return false;
        }

        var alias = matchedSource.GetTableAlias()?.GetName(NameFormat.BeautifyIdentifiers);
        if (string.IsNullOrEmpty(alias))
        {
            // An unaliased source is accepted only as the sole table source of the FROM clause.
            // The qualifier then stays empty, and the rewrite writes the column unqualified.
            return selectBody.FromClause?.SingleTableSource == matchedSource;
        }

        // Only when the alias is non-empty is it safe to index its first character in
        // IsEmittedAsWritten.
        if (!IsEmittedAsWritten(alias))
        {
            return false;
        }

        // The null-forgiving operator is justified by the emptiness check above.
        qualifier = alias!;
        return true;
    }

    /// <summary>
    /// Returns whether an alias survives emission verbatim, so the emitted side writes the very
    /// qualifier the rewrite wrote: a plain ASCII identifier that is not a reserved word.
    /// </summary>
    /// <param name="alias">The FROM source alias.</param>
    private bool IsEmittedAsWritten(string alias)
    {
        // For example, `_i1` and `si` pass, while `1i`, `[si]`, a non-ASCII name or a reserved
        // word is declined.
        return (char.IsAsciiLetter(alias[0]) || alias[0] == '_')
               && alias.All(character => char.IsAsciiLetterOrDigit(character) || character == '_')
               && !reservedKeywords.IsReservedKeyword(alias);
    }

    /// <summary>
    /// Returns whether every named table of the FROM clause is read without a database qualifier:
    /// builtin sysindexes sources resolve through the symbol table independently of qualification,
    /// so a <c>master.dbo.sysindexes</c> read must be declined.
    /// </summary>
    /// <param name="selectBody">The enclosing query body containing the matched bound source.</param>
    private static bool ReadsCurrentDatabase(SqlSelectBody selectBody)
    {
        // Every named FROM factor is checked, not only sysindexes. `dbo.sysindexes` has 2 parts
        // and passes, while `master.dbo.sysindexes` has 3 and is declined.
        return SystemColumnSourceScope.DirectFromNamedFactors(selectBody)
            .All(factor => factor.GetName() is { } factorName && factorName.Names.Count() <= SchemaQualifiedPartCount);
    }
}
