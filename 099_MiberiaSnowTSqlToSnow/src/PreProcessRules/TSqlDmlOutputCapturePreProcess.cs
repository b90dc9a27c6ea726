using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Records the facts a later OUTPUT capture rewrite needs for an <c>UPDATE</c> or <c>INSERT</c> whose
/// OUTPUT clause has an explicit <c>INTO</c> target:
/// <list type="bullet">
/// <item><description>whether the enclosing unit holds transaction control or reads of the row count or
/// the last identity, computed once per unit and cached on it; when it holds none, the statement is
/// marked with <see cref="TSqlDecorations.SetDmlOutputUnitAdmitsCapture"/>;</description></item>
/// <item><description>on an <c>UPDATE</c> with a single named target, the updated object's key columns,
/// those of them not known to be NOT NULL, the objects its <c>FROM</c> clause reads and whether its
/// <c>WHERE</c> clause uses <c>CURRENT OF</c>.</description></item>
/// </list>
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDmlOutputCapturePreProcess : BaseSearchAstDelegate<SqlDataManipulationLanguage, TSqlPreProcessContext>
{
    /// <summary>
    /// Bit mask tested against the column's constraint type flags; any bit in common counts as key
    /// or NOT NULL.
    /// </summary>
    private const int KeyOrNotNullConstraints = 6;

    private static readonly IdentifierNameComparer NameComparer =
        new(TSqlSymbolKeyFactory.Instance);

    /// <summary>
    /// The base call is reached on every path, so nested statements are still visited.
    /// </summary>
    protected override void EnterNodeLogic(SqlDataManipulationLanguage node, TSqlPreProcessContext ctx)
    {
        var parents = ctx.GetParents();
        // A statement without parents has no unit to scan, so it gets no capture facts.
        if (!HasOutputInto(node) || parents.Count == 0)
        {
            base.EnterNodeLogic(node, ctx);
            return;
        }

        // The unit verdict is cached, so later statements in the same unit skip the rescan.
        if (!IsUnitCaptureSensitive(FindEnclosingUnit(parents), ctx))
            TSqlDecorations.SetDmlOutputUnitAdmitsCapture(node, ctx.ItemInstance);

        // Key and source facts are recorded only for an UPDATE whose single target is a plain
        // name; an INSERT gets only the unit mark.
        if (node is TSqlUpdateStatement update && ReadUpdateSource(update) is { } source)
        {
            RecordTargetKey(update, source, ctx);
            RecordSourceFacts(update, source, ctx);
        }

        base.EnterNodeLogic(node, ctx);
    }

    /// <summary>
    /// The nearest enclosing procedure, function or trigger; when there is none, the last parent.
    /// </summary>
    private static Compound FindEnclosingUnit(ArrayList<Compound>.Array parents)
    {
        // Parents are scanned from index 0, so the first routine found wins; when none is found
        // the last parent is used.
        for (var i = 0; i < parents.Count; i++)
        {
            if (parents[i] is SqlCreateProcedure or SqlCreateFunction or SqlCreateTrigger)
                return parents[i];
        }

        return parents[parents.Count - 1];
    }

    private static bool IsUnitCaptureSensitive(Compound unit, TSqlPreProcessContext ctx)
    {
        // A cached false is returned as well as a cached true, since the null check tests
        // presence, not value.
        if (TSqlDecorations.GetDmlOutputUnitCaptureSensitive(unit, ctx.ItemInstance) is { } cached)
            return cached;

        var captureSensitive = unit.DescendentCompounds().Any(IsCaptureSensitive);
        TSqlDecorations.SetDmlOutputUnitCaptureSensitive(unit, ctx.ItemInstance, captureSensitive);
        return captureSensitive;
    }

    private static bool IsCaptureSensitive(Compound compound)
        => compound switch
        {
            ISqlTcl => true,
            TSqlAtNameExpr at => at.Name.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase) ||
                                 at.Name.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase),
            SqlFunctionExpr function => function.Name?.GetEnd()?.Text is { } name &&
                                        (name.Equals("ROWCOUNT_BIG", StringComparison.OrdinalIgnoreCase) ||
                                         name.Equals("SCOPE_IDENTITY", StringComparison.OrdinalIgnoreCase)),
            _ => false
        };

    private static bool HasOutputInto(SqlDataManipulationLanguage node)
        => node is TSqlUpdateStatement or SqlInsertStatement &&
           TSqlOutputClauseReader.GetOutputClause(node)?.Into.HasValue == true;

    private static void RecordTargetKey(
        TSqlUpdateStatement node, UpdateSourceLookup source, TSqlPreProcessContext ctx)
    {
        var target = source.UpdatedTable;
        var columns = TSqlTopRewriteUtils.ResolveKeyColumns(target, ctx.SymbolResolver, out var inferredRowId);
        // A key that rests only on an inferred ROWID is not recorded, unlike in the DELETE TOP
        // pass.
        if (columns.Count == 0 || inferredRowId)
            return;

        var table = TSqlTopRewriteUtils.ResolveTableSymbol(target, ctx.SymbolResolver);
        // Key columns the symbol table cannot show to be NOT NULL.
        var possiblyNullColumns = columns.Where(key => !IsKnownNotNull(table, key)).ToList();
        TSqlDecorations.SetDmlOutputKeyColumns(node, ctx.ItemInstance, columns.ToList(), possiblyNullColumns);
    }

    private static void RecordSourceFacts(
        TSqlUpdateStatement node, UpdateSourceLookup source, TSqlPreProcessContext ctx)
    {
        var sourceTables = source.FromFactors.Select(factor => factor.TableOrQuery.GetName()).ToList();
        // Only the first WHERE option is inspected; when there is none, hasCurrentOf is false.
        var hasCurrentOf = node.UpdateOptions.OfType<SqlUpdateWhereOption>().FirstOrDefault()?.WhereClause
            ?.DescendentCompounds().Any(static compound => compound is SqlCurrentOf) == true;
        var updatedTableName = source.UpdatedTable.GetName();

        TSqlDecorations.SetDmlOutputSourceProfile(
            node,
            ctx.ItemInstance,
            new DmlOutputSourceProfile(sourceTables, updatedTableName, hasCurrentOf));
    }

    /// <summary>The updated table and the source table whose rows the OUTPUT clause reads.</summary>
    private static UpdateSourceLookup? ReadUpdateSource(TSqlUpdateStatement node)
    {
        // Multiple targets, or a target that is not a name, yield null and no key or source facts.
        if (node.TargetTable.Count != 1 || node.TargetTable.First is not SqlUpdateTargetName { NameTarget: { } targetName })
            return null;

        // Every table factor anywhere under the FROM clause is collected, including nested ones;
        // when there is no FROM, the list is empty.
        var fromFactors = node.UpdateOptions.OfType<SqlUpdateFromOption>().FirstOrDefault()?.FromClause
                              ?.DescendentCompounds().OfType<SqlTableOrQueryFactor>().ToList()
                          ?? [];

        return new UpdateSourceLookup(ResolveTargetTable(targetName, fromFactors), fromFactors);
    }

    /// <summary>
    /// <c>UPDATE sc SET … FROM student_course sc …</c> names the alias (not the table) as its target, so
    /// a simple target name is looked up among the FROM entries' aliases; the first entry whose alias
    /// matches supplies the table, otherwise the target name itself is used.
    /// </summary>
    private static SqlName ResolveTargetTable(SqlName targetName, IReadOnlyList<SqlTableOrQueryFactor> fromFactors)
    {
        // Qualified names cannot be aliases, so they are used unchanged.
        if (targetName is not SqlSimpleName)
            return targetName;

        var alias = targetName.GetName();
        return fromFactors.FirstOrDefault(factor => factor.GetTableAlias() is { } tableAlias &&
                                                    NameComparer.Equals(tableAlias.GetName(), alias))?.TableOrQuery
               ?? targetName;
    }

    /// <summary>
    /// True when the key is among the table's recorded primary-key columns, or its column carries a
    /// key or NOT NULL constraint. An unknown table is never treated as NOT NULL.
    /// </summary>
    private static bool IsKnownNotNull(ITableSymbol? table, string key)
    {
        // A table that cannot be resolved makes every key count as possibly null.
        if (table is null)
            return false;

        if (table.PrimaryKeyColumns?.Any(column => NameComparer.Equals(column, key)) == true)
            return true;

        return table.Symbols.OfType<IColumnSymbol>().Any(column =>
            NameComparer.Equals(column.Name, key) &&
            ((int)column.ConstraintTypes & KeyOrNotNullConstraints) != 0);
    }

    private sealed record UpdateSourceLookup(SqlName UpdatedTable, List<SqlTableOrQueryFactor> FromFactors);
}
