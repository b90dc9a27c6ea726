using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Base for the structural consumers that read a numeric column into a typed holder or a bounded call
/// parameter, recording one column-to-type consumer row per read.
/// </summary>
public abstract class IntegerConsumerCollectorBase<TNode> : TestbedMiningCollectorBase<TNode> where TNode : class, IAst
{
    private readonly IMigrationDataService migrationDataService;
    private readonly IColumnOriginResolver originResolver;

    protected IntegerConsumerCollectorBase(ITestbedMiningStore store, IMigrationDataService migrationDataService, IColumnOriginResolver originResolver)
        : base(store, migrationDataService)
    {
        this.migrationDataService = migrationDataService;
        this.originResolver = originResolver;
    }

    /// <summary>A projection with its output alias removed, so a catch-all type constrains the column rather than the output.</summary>
    protected static SqlExpr UnaliasedProjection(SqlExpr projection) =>
        projection is ISqlColumnAlias { } aliased ? aliased.GetExpression() : projection;

    /// <summary>Records one consumption of a persisted numeric column by a variable of its declared type.</summary>
    protected void AddVariableConsumer(PreConversionAssessmentContext ctx, IColumnSymbol column, ISqlName variable)
    {
        IAnsiSymbolResolver resolver = ctx.SymbolResolver;
        // Without a symbol resolver the variable's declared type cannot be found, so nothing is
        // recorded.
        if (resolver is null)
        {
            return;
        }

        SqlSymbolType declared = MiningResolution.DeclaredVariableType(variable, resolver);
        AddIntegerConsumer(ctx, column, declared, variable.GetName(NameFormat.SimpleQualified));
    }

    /// <summary>Records one typed consumption of a persisted numeric column with the integer range of the holder type.</summary>
    protected void AddIntegerConsumer(PreConversionAssessmentContext ctx, IColumnSymbol column, SqlSymbolType holderType, string consumer)
    {
        // Holder types outside the integer set, or with no known range in the source language,
        // record nothing.
        if (holderType is null || !ctx.Mappings.IntegerTypes.Contains(holderType.Value)
            || TestbedTypeClassifier.IntegerRange(holderType.Value, migrationDataService.SourceLanguage) is not { } range)
        {
            return;
        }

        MiningObjectRecord record = GetObjectRecord(ctx);
        // Temp-table columns are traced back to their base tables through the origins mined for
        // this object.
        ColumnOrigin origin = originResolver.ResolveBaseTableAndColumn(column, record.TempColumnOrigins);
        // A column with no persisted base table cannot be constrained in generated data, so it is
        // skipped.
        if (string.IsNullOrEmpty(origin.Table))
        {
            return;
        }

        // The range recorded is the holder's, so generated values for the column must fit the
        // variable or parameter that reads it.
        TestbedColumnConsumerType consumerType = new(
            holderType.Value.ToString().ToUpperInvariant(),
            holderType.ToString(),
            consumer,
            range.Min,
            range.Max);
        record.ColumnConsumerTypes.Add(new ColumnConsumerTypeRef(origin.Table, origin.Column, consumerType));
    }
}
