/*
 * Rebuilds the clause list of a SELECT body. Both public methods go through
 * CreateSelectBodyClauses, which adds clauses in a fixed order (INTO, FROM, WHERE, GROUP BY,
 * HAVING, QUALIFY, sample, TdExpandOn, TdTimeOptionQualifier, WINDOW, ORDER BY, LIMIT) and skips
 * null ones. EmitSfSelectBody keeps the original columns and may add a LIMIT or drop the sample
 * clause. EmitSqlSelectBody swaps in new columns. ProcessFromClause may rewrite FROM from the
 * context's query state, adding strtok split references and implicit volatile tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities;

[Export(typeof(ISelectBodyEmitterHelper))]
public class SelectBodyEmitterHelper : ISelectBodyEmitterHelper
{
    public SfSelectBody EmitSfSelectBody(SqlSelectBody selectBody, T12ToSnowReplacerContext context,
        SfLimit? limit = null, SqlFromClause? fromClause = null, bool omitSampleClause = false)
    {
        var sequence = CreateSelectBodyClauses(selectBody, context, limit, fromClause, omitSampleClause);
        return SfEmit.Instance.SelectBody(selectBody.StartOptions, selectBody.Columns, sequence);
    }

    /// <summary>
    /// No LIMIT is passed here, and the sample clause is kept because omitSampleClause keeps its
    /// default of false.
    /// </summary>
    public SqlSelectBody EmitSqlSelectBody(SqlSelectBody selectBody, T12ToSnowReplacerContext context,
        IEnumerable<SqlExpr> newColumns, SqlFromClause? fromClause = null)
    {
        var sequence = CreateSelectBodyClauses(selectBody, context, fromClause: fromClause);
        return SqlEmit.Instance.SelectBody(selectBody.StartOptions, newColumns.ToList(), sequence);
    }

    private static void AddItemToSequenceIfNotNull(SequenceBuilder<SqlSelectBodyClause> sequenceBuilder,
        SqlSelectBodyClause? item)
    {
        if (item is not null)
        {
            sequenceBuilder.Add(item);
        }
    }

    private static Sequence<SqlSelectBodyClause> CreateSelectBodyClauses(SqlSelectBody selectBody,
        T12ToSnowReplacerContext context, SfLimit? limit = null, SqlFromClause? fromClause = null,
        bool omitSampleClause = false)
    {
        var sequenceBuilder = new SequenceBuilder<SqlSelectBodyClause>();

        AddItemToSequenceIfNotNull(sequenceBuilder, selectBody.IntoClause);

        // **Process the FROM clause, including strtok functions**
        ProcessFromClause(selectBody, ref fromClause, context);
        // After ProcessFromClause, fromClause holds the caller's clause, the original or a
        // rewritten one; it can still be null, which leaves FROM out.
        AddItemToSequenceIfNotNull(sequenceBuilder, fromClause);

        // Add WHERE clause
        AddItemToSequenceIfNotNull(sequenceBuilder, selectBody.WhereClause);

        // Add GROUP BY clause if applicable
        TryAddGroupByClause(selectBody, sequenceBuilder, context);

        // Add HAVING clause
        AddItemToSequenceIfNotNull(sequenceBuilder, selectBody.HavingClause);

        // Add QUALIFY clause
        var qualifyClause = selectBody.SelectBodyClauses.FirstOrDefault(x => x is SqlQualify) as SqlQualify;
        if (qualifyClause != null)
        {
            // The QUALIFY node is rebuilt from its boolean expression instead of being added as
            // found.
            var qualifyClause1 = SqlEmit.Instance.Qualify(qualifyClause.BooleanExpression);
            AddItemToSequenceIfNotNull(sequenceBuilder, qualifyClause1);
        }

        // Add sample clause if not omitted
        if (!omitSampleClause)
        {
            // LastOrDefault keeps only the last sample clause when there are several, while the
            // other lookups take the first match.
            AddItemToSequenceIfNotNull(sequenceBuilder, selectBody.SelectBodyClauses.LastOrDefault(x => x is ISqlSampleClause));
        }

        // Add TdExpandOn clause
        AddItemToSequenceIfNotNull(sequenceBuilder, selectBody.SelectBodyClauses.FirstOrDefault(x => x is TdExpandOn) as TdExpandOn);

        // Add TdTimeOptionQualifier clause
        AddItemToSequenceIfNotNull(sequenceBuilder, selectBody.SelectBodyClauses.FirstOrDefault(x => x is TdTimeOptionQualifier) as TdTimeOptionQualifier);

        // Add WINDOW clause
        AddItemToSequenceIfNotNull(sequenceBuilder, selectBody.WindowsClause);

        // Add ORDER BY clause
        AddItemToSequenceIfNotNull(sequenceBuilder, selectBody.OrderByClause);

        // Add LIMIT clause
        AddItemToSequenceIfNotNull(sequenceBuilder, limit);

        return sequenceBuilder.Build();
    }

    /// <summary>
    /// Outside a query-with context a null fromClause falls back to the original FROM clause, and a
    /// given one is left unchanged.
    /// </summary>
    private static void ProcessFromClause(SqlSelectBody selectBody, ref SqlFromClause fromClause, T12ToSnowReplacerContext context)
    {
        if (!context.IsWithinQueryWithContext())
        {
            fromClause ??= selectBody.FromClause;
            return;
        }

        // Inside a query-with context a caller-given clause is kept; otherwise the strtok split
        // table references, when any exist, are merged into the original FROM tables.
        if (fromClause == null)
        {
            if (context.GetQueryContext().StrtokSplitToTableInformation.TableReferences?.Count > 0)
            {
                fromClause = context.GetQueryContext().StrtokSplitToTableInformation.AddStrtokFunctionReferencesToFromClause(selectBody.FromClause.Tables, context);
            }
            else
            {
                fromClause = selectBody.FromClause;
            }
        }

        var implicitVolatileTableNames = context.GetQueryContext().ImplicitVolatileTableNames;
        // With no implicit volatile tables, the clause chosen above is final.
        if (implicitVolatileTableNames.Count == 0) return;

        // A null clause, as when the SELECT has no FROM, starts from an empty element list.
        var fromElements = fromClause?.Tables.ToList() ?? [];
        // Only table-or-query factors count toward existing names, and matching ignores case.
        var existingTableNames = fromElements.OfType<SqlTableOrQueryFactor>()
            .Select(table => table.TableOrQuery.GetName())
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        foreach (var tableName in implicitVolatileTableNames)
        {
            // HashSet.Add returns false for a name already present, which also drops repeats
            // within the list: FROM T1 with implicit names t1 and VT1 gains only VT1.
            if (!existingTableNames.Add(tableName)) continue;

            fromElements.Add(SqlEmit.Instance.TableOrQueryFactor(
                SqlEmit.Instance.SimpleName(tableName),
                null));
        }

        // When no clause existed, a new FROM is built from the appended volatile tables alone.
        if (fromClause == null)
        {
            fromClause = SqlEmit.Instance.FromClause(
                true,
                fromElements);
            return;
        }

        fromClause = fromClause.Copy(tables: Sequence.Create<SqlFromElement, SqlComma>(fromElements));
    }

    private static void TryAddGroupByClause(SqlSelectBody selectBody,
        SequenceBuilder<SqlSelectBodyClause> builder, T12ToSnowReplacerContext context)
    {
        if (selectBody.GroupByClause is null)
        {
            return;
        }

        // A GROUP BY with no entry under this decoration key leaves groupByFixed false and is
        // emitted; one marked true is dropped from the output.
        context.ItemInstance.GetDecoration<bool>(637408506456694656L)
            .TryGetValue(selectBody.GroupByClause, out var groupByFixed);
        if (groupByFixed == false)
        {
            builder.Add(selectBody.GroupByClause);
        }
    }
}
