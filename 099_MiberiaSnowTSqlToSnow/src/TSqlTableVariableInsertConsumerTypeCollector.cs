using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Records integer consumers for the projections of a <c>SELECT</c> that feeds an
/// <c>INSERT … INTO @tv</c>, typing each projected column with the type the
/// <c>@tv</c> declaration gives to the matching target column.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlTableVariableInsertConsumerTypeCollector : IntegerConsumerCollectorBase<SqlSelectBody>
{
    [ImportingConstructor]
    public TSqlTableVariableInsertConsumerTypeCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService, IColumnOriginResolver originResolver)
        : base(store, migrationDataService, originResolver)
    {
    }

    protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // Only the select that is the source body of the innermost insert frame counts, and only
        // when that insert writes a table variable; other selects nested inside the insert are
        // skipped.
        if (!ctx.IsMineableObjectScope || ctx.SymbolResolver is not { } resolver ||
            ctx.CurrentInsertTarget is not { ColumnNames: { } columns } frame ||
            !ReferenceEquals(node, frame.SourceBody) ||
            TargetTableVariable(ctx) is not { } tableVariable)
        {
            return;
        }

        var projections = node.Columns;
        // Target columns and projections pair by position, so extra ones on either side are
        // ignored, e.g. three named columns over a four-column select pair only the first three.
        int count = Math.Min(columns.Count, projections.Count);
        for (int k = 0; k < count; k++)
        {
            // A target column the declaration does not type gives no consumer for its projection.
            if (TSqlTableVariableResolution.ColumnType(tableVariable, columns[k], resolver) is not { } type)
            {
                continue;
            }
            SqlExpr projection = UnaliasedProjection(projections[k]);
            // The site names the table variable and target column, e.g. "@t.Id".
            string site = tableVariable.GetName() + "." + columns[k];
            // A projection can reach several source columns, and each one gets the same target
            // type as a consumer.
            foreach (IColumnSymbol column in ValueArmDetector.ColumnArms(projection, resolver))
            {
                AddIntegerConsumer(ctx, column, type, site);
            }
        }
    }

    /// <summary>The <c>@tv</c> an enclosing <c>INSERT … INTO @tv</c> writes.</summary>
    private static ISqlName? TargetTableVariable(PreConversionAssessmentContext ctx)
    {
        // Parents are walked nearest first, so the first insert body met is the one this select
        // feeds.
        foreach (Compound parent in ctx.GetParents())
        {
            if (parent is SqlInsertIntoBody { InsertionTarget: TSqlInsertionTargetVariable { AtNameExpr: ISqlName name } })
            {
                return name;
            }
            // An enclosing insert means a more deeply nested body belongs to that
            // one, so nothing further out is this body's insert.
            if (parent is SqlInsertIntoBody)
            {
                return null;
            }
        }
        return null;
    }
}

/// <summary>
/// Recovers a <c>@tv</c> column's type from the declared type of the table variable.
/// </summary>
public static class TSqlTableVariableResolution
{
    public static SqlSymbolType? ColumnType(ISqlName tableVariable, string column, IAnsiSymbolResolver resolver)
    {
        // Only a variable declared with a multi-field row type has column types to look up;
        // anything else yields null.
        if (MiningResolution.DeclaredVariableType(tableVariable, resolver) is not SqlMultiTypeCollectionSymbolType row)
        {
            return null;
        }
        // Columns are per resolver key, so quoting and case convention must not
        // decide whether the two spellings find each other.
        string? sought = resolver.KeyFactory.CreateKey(column)?.Key;
        // The first field whose key matches wins; with no match the result is null.
        return row.Contents.FirstOrDefault(field =>
            string.Equals(resolver.KeyFactory.CreateKey(field.ItemName)?.Key, sought, System.StringComparison.Ordinal))?.SymbolType;
    }
}
