#nullable enable
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Records the declared types of the bare casts the transformations write.
/// </summary>
/// <remarks>
/// Each cast in a component's derived ports is traced back through the component's lineage to the
/// column it converts. Casts to anything but numeric, date or boolean types, and columns that do not
/// come from a plain source table, are skipped.
/// </remarks>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class EtlCastIntentCollector : EtlPreConversionAssessmentDelegate<IEtlMiningComponent, EtlPreConversionAssessmentContext>
{
    /// <summary>
    /// Absent when no testbed store is exported; every visit then returns at once and records
    /// nothing.
    /// </summary>
    private readonly ITestbedMiningStore? store;

    [ImportingConstructor]
    public EtlCastIntentCollector([Import(AllowDefault = true)] ITestbedMiningStore? store) => this.store = store;

    /// <inheritdoc />
    protected override void Visit(IEtlMiningComponent node, EtlPreConversionAssessmentContext ctx)
    {
        // Only a lineage component whose definition resolves to a derivation has derived ports to
        // scan; anything else, or a missing lineage graph, records nothing.
        if (store is null || ctx is not IEtlMiningContext mining || mining.LineageGraph is not { } graph || node is not IEtlMiningLineageComponent consumer || EtlMiningDefinitions.Resolve(node, mining) is not IEtlMiningDerivation definition)
            return;

        // Created lazily so a component whose casts all resolve to nothing never adds an empty
        // record to the store.
        MiningObjectRecord? record = null;
        foreach (IEtlMiningDerivedPort derived in definition.GetMiningDerivedPorts())
        {
            if (derived.GetMiningExpression() is not { } expressionText)
                continue;

            // An expression that does not parse is skipped; the component's other ports are still
            // scanned.
            EtlMiningExpression? expression = mining.ParseExpression(expressionText);
            if (expression is null)
                continue;

            foreach (EtlMiningCast cast in expression.Casts)
            {
                ColumnUsedTypeRef? usedType = Resolve(cast, expressionText, consumer, graph, mining);
                if (usedType is null)
                    continue;

                if (record is null)
                {
                    // Without a mining object key there is nowhere to record, so the whole visit
                    // stops rather than only this cast.
                    if (mining.MiningObjectKey is not { } key)
                        return;

                    record = store.GetOrAdd(key);
                }

                record.ColumnUsedTypes.Add(usedType);
            }
        }
    }

    /// <summary>
    /// Resolves one bare cast to the source column it converts and its target type, or <c>null</c> when
    /// it declares none of the classifier's numeric, date, or boolean types, or when the column it
    /// names cannot be traced to a plain source table.
    /// </summary>
    private static ColumnUsedTypeRef? Resolve(
        EtlMiningCast cast,
        string expression,
        IEtlMiningLineageComponent consumer,
        EtlDataFlowGraph graph,
        IEtlMiningContext mining)
    {
        // Only numeric, date and boolean targets are kept; a cast to a string or binary type is
        // dropped even though the category carries those flags.
        TestbedTypeCategory category = EtlColumnTypeCategory.Classify(cast.CastType);
        if (!category.IsNumber && !category.IsDate && !category.IsBoolean)
            return null;

        // Traced with the query source kind, unlike the table-kind traces the column miners use.
        EtlMiningLink? origin = EtlLineageWalker.Trace(graph, consumer, cast.Column, EtlMiningSourceKind.Query);
        if (origin is null || mining.ResolveSourceColumn(origin) is not { Table: IEtlMiningSchemaSource source } sourceColumn)
            return null;
        // A source whose mined name is null or empty cannot key a record, so the cast is dropped.
        string? table = EtlTableIdentity.MinedSourceName(source, mining);
        if (string.IsNullOrEmpty(table))
            return null;

        var usedType = new TestbedColumnUsedType(
            Type: mining.MapToSnowflakeType(cast.CastType),
            CastType: cast.CastType,
            Expression: expression.Trim(),
            IsInteger: category.IsInteger,
            IsNumber: category.IsNumber,
            IsString: category.IsString,
            IsDate: category.IsDate,
            IsBoolean: category.IsBoolean,
            IsBinary: category.IsBinary);
        // The source port's own name is preferred; the name the cast uses stands only when the
        // port has none.
        string? port = sourceColumn.Port.GetMiningPortName();
        return new ColumnUsedTypeRef(
            table,
            string.IsNullOrWhiteSpace(port) ? cast.Column : port,
            usedType);
    }
}
