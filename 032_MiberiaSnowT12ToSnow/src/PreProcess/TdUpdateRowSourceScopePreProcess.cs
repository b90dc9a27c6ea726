/*
 * On entering an UPDATE, gathers its row-source regions: each target table, the FROM clause of
 * every FROM option, and a T12 UPDATE's own FROM node. It collects the table names those regions
 * declare, then marks the column references that refer to them in every WHERE clause found under
 * the update options.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Resolves UPDATE WHERE row-source column references before ordinary post-process rewrites run.
/// </summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdUpdateRowSourceScopePreProcess : BaseSearchAstDelegate<SqlUpdateStatement, T12PreProcessContext>
{
    protected override void EnterNodeLogic(SqlUpdateStatement node, T12PreProcessContext ctx)
    {
        // Names are collected once up front, so every WHERE clause is checked against the same set
        // drawn from all regions.
        var rowSourceNames = TdSqlNameResolution.CollectRowSourceTableNames(
            GetRowSourceRegions(node));

        foreach (var option in node.UpdateOptions)
        {
            // Descendant compounds of each option are searched, and only WHERE clauses among them
            // are marked.
            foreach (var wherePredicateRegion in option.DescendentCompounds(false))
            {
                if (wherePredicateRegion is SqlWhereClause whereClause)
                {
                    TdSqlNameResolution.MarkRowSourceColumnReferencePositions(
                        whereClause.Condition,
                        rowSourceNames,
                        ctx.ItemInstance);
                }
            }
        }

        base.EnterNodeLogic(node, ctx);
    }

    private static Compound?[] GetRowSourceRegions(SqlUpdateStatement node)
    {
        var regions = new List<Compound?>();
        foreach (var target in node.TargetTable)
        {
            // A target that is not a Compound is added as a null entry, which the nullable element
            // type allows to reach the collector.
            regions.Add(target as Compound);
        }

        foreach (var option in node.UpdateOptions)
        {
            if (option is SqlUpdateFromOption fromOption)
            {
                regions.Add(fromOption.FromClause);
            }
        }

        if (node is TdUpdateStatement tdUpdateStatement &&
            tdUpdateStatement.FromNode.HasValue)
        {
            regions.Add(tdUpdateStatement.FromNode.Value);
        }

        return [.. regions];
    }
}
