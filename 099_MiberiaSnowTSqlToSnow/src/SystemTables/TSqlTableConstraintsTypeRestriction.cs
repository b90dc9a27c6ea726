/*
 * Decides whether a SELECT over the INFORMATION_SCHEMA.TABLE_CONSTRAINTS view keeps only PRIMARY
 * KEY, UNIQUE and FOREIGN KEY rows, so rows of any other constraint type are filtered out.
 * ExcludesCheckRows splits the WHERE condition into its top-level AND conjuncts. It then asks
 * RestrictsToListedTypes whether any single conjunct pins CONSTRAINT_TYPE to listed labels. A
 * conjunct qualifies only if TSqlSystemObjectKindPredicate.TryRead accepts it, its column is
 * CONSTRAINT_TYPE bound to the sole FROM source, and every compared label is a quoted literal from
 * the set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

public static class TSqlTableConstraintsTypeRestriction
{
    public const string TableConstraintsCatalogKey = "INFORMATION_SCHEMA.TABLE_CONSTRAINTS";
    private const string ConstraintTypeColumn = "CONSTRAINT_TYPE";

    /// <summary>
    /// Ordinal comparison means labels must match case exactly: 'unique' would not count as a
    /// listed type.
    /// </summary>
    private static readonly ImmutableHashSet<string> ListedConstraintTypes =
        ImmutableHashSet.Create(StringComparer.Ordinal, "PRIMARY KEY", "UNIQUE", "FOREIGN KEY");

    /// <summary>
    /// The schema-qualified name is compared case-insensitively, so
    /// information_schema.table_constraints also matches.
    /// </summary>
    public static bool IsTableConstraintsView(IDdlSymbol? symbol) =>
        symbol is not null
        && $"{symbol.SchemaName}.{symbol.ObjectName}"
            .Equals(TableConstraintsCatalogKey, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Succeeds only when FROM has exactly one entry and that entry is a table-or-query factor. A
    /// join or a second table gives false and a null source.
    /// </summary>
    public static bool TryGetSoleSource(
        SqlSelectBody? selectBody,
        [NotNullWhen(true)] out SqlTableOrQueryFactor? source)
    {
        var tables = selectBody?.FromClause?.Tables;

        if (tables is not null
            && tables.Count == 1
            && tables[0] is SqlTableOrQueryFactor factor)
        {
            source = factor;
            return true;
        }

        source = null;
        return false;
    }

    /// <summary>
    /// Only conjuncts that every row must satisfy are examined, so a type test nested under OR does
    /// not count. A missing WHERE gives false.
    /// </summary>
    public static bool ExcludesCheckRows(SqlSelectBody? selectBody, SqlTableOrQueryFactor? source)
    {
        var condition = selectBody?.WhereClause?.Condition;
        return condition is not null
               && MandatoryConjuncts(condition)
                   .Any(conjunct => RestrictsToListedTypes(conjunct, selectBody, source));
    }

    /// <summary>
    /// Flattens nested SqlAnd nodes depth-first with an explicit stack. Right is pushed before Left
    /// so conjuncts come out left to right, e.g. (a AND b) AND c yields a, b, c. Any non-AND node,
    /// including an OR, is yielded whole.
    /// </summary>
    private static IEnumerable<SqlExpr> MandatoryConjuncts(SqlExpr condition)
    {
        var pending = new Stack<SqlExpr>();
        pending.Push(condition);

        while (pending.Count > 0)
        {
            var expr = pending.Pop();

            if (expr is SqlAnd both)
            {
                pending.Push(both.Right);
                pending.Push(both.Left);
            }
            else
            {
                yield return expr;
            }
        }
    }

    private static bool RestrictsToListedTypes(
        SqlExpr conjunct,
        SqlSelectBody? selectBody,
        SqlTableOrQueryFactor? source)
    {
        if (!TSqlSystemObjectKindPredicate.TryRead(conjunct, out var subject, out _, out _))
        {
            return false;
        }

        if (subject is null
            || !TSqlSystemObjectKindPredicate.GetSimpleColumnName(subject)
                .Equals(ConstraintTypeColumn, StringComparison.OrdinalIgnoreCase)
            || !BindsToSource(subject, selectBody, source))
        {
            return false;
        }

        // A single operand that is not a quoted literal fails the whole conjunct. So does one
        // unlisted label, e.g. 'CHECK' in an IN list.
        return LabelOperands(conjunct, subject)
            .All(operand =>
                TSqlObjectNameStaticName.TryGetQuotedLiteral(operand, out var label)
                && ListedConstraintTypes.Contains(label));
    }

    /// <summary>
    /// For equality the label is whichever side is not the column object itself, so both
    /// CONSTRAINT_TYPE = 'UNIQUE' and 'UNIQUE' = CONSTRAINT_TYPE work. For IN the labels are the
    /// items of the parenthesized list.
    /// </summary>
    private static IEnumerable<SqlExpr> LabelOperands(SqlExpr predicate, SqlExpr column) =>
        predicate switch
        {
            SqlEql eql => ReferenceEquals(eql.Left, column)
                ? [eql.Right]
                : [eql.Left],
            SqlInPredicate { InPredicateValue: SqlParenthesizedExpr list } => list.Expr,
            _ => []
        };

    /// <summary>
    /// A qualified column must name the source's alias. An unqualified column is accepted only when
    /// FROM has one factor, so it cannot belong to another table.
    /// </summary>
    private static bool BindsToSource(SqlExpr column, SqlSelectBody? selectBody, SqlTableOrQueryFactor? source) =>
        column switch
        {
            TSqlQualifiedNameExpr qualified =>
                SystemCatalogSourceAlias.Matches(source, qualified.Left.GetName()),
            TSqlSingleNameExpr =>
                TryGetSoleSource(selectBody, out _),
            _ => false
        };
}
