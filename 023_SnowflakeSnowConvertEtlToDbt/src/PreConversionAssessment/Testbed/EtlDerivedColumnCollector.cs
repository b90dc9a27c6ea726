using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.Testbed.Contracts;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Records each mining derivation's expression column by column
/// (testbed <c>derivedColumns</c>): its output name, trimmed expression, action
/// (<c>add</c> or <c>replace</c>), the columns the expression references, the
/// operand tree, type flags and source type, and the owning destination table.
/// The Snowflake type is mapped from the resolved source type and stays null
/// when there is no source type.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class EtlDerivedColumnCollector : EtlPreConversionAssessmentDelegate<IEtlMiningComponent, EtlPreConversionAssessmentContext>
{
    private readonly ITestbedMiningStore? store;
    private readonly IValueExpressionVisitor visitor;

    /// <summary>
    /// MEF constructor. Tolerates a missing store: without it the visit
    /// returns before any collection.
    /// </summary>
    [ImportingConstructor]
    public EtlDerivedColumnCollector([Import(AllowDefault = true)] ITestbedMiningStore? store, IValueExpressionVisitor visitor)
    {
        this.store = store;
        this.visitor = visitor;
    }

    /// <summary>
    /// Records each derived port's derivation against the owning mining object.
    /// </summary>
    protected override void Visit(IEtlMiningComponent node, EtlPreConversionAssessmentContext ctx)
    {
        if (store is null || ctx is not IEtlMiningContext mining) return;
        if (EtlMiningDefinitions.Resolve(node, mining) is not IEtlMiningDerivation derivation) return;
        // Ports are gathered before the store is touched, so a derivation with no named port
        // leaves no record behind; an empty or null port name is skipped.
        var outputs = new List<(IEtlMiningDerivedPort Port, string Name)>();
        foreach (var port in derivation.GetMiningDerivedPorts())
        {
            var name = port.GetMiningPortName();
            if (!string.IsNullOrEmpty(name)) outputs.Add((port, name));
        }
        if (outputs.Count == 0) return;
        var key = mining.MiningObjectKey;
        if (key is null) return;
        // Resolved once per traversal, never per output column.
        var destinations = EtlDestinationIndex.For(mining.LineageGraph);
        // GetOrAdd runs only after every early return, so a visit that records nothing adds no
        // empty record for the key.
        var record = store.GetOrAdd(key);
        foreach (var output in outputs)
            record.DerivedColumns.Add(Build(output.Port, output.Name, node, mining, destinations));
    }

    private DerivedColumnRecord Build(IEtlMiningDerivedPort port, string name, IEtlMiningComponent node, IEtlMiningContext mining, EtlDestinationIndex destinations)
    {
        var dataType = port.GetMiningDataType();
        var category = EtlColumnTypeCategory.Classify(dataType);
        // Absent turns the raw data type into the source type; when it yields null, Type below
        // stays null as well.
        var sourceType = EtlTestbedPaths.Absent(dataType);
        var expression = port.GetMiningExpression();
        var parsed = mining.ParseExpression(expression);
        // Operands are the columns the expression references, resolved to
        // their owning table.
        var inputs = EtlColumnLineage.ResolveOperands(parsed?.Columns ?? Array.Empty<string>(), node, mining);
        string? type = null;
        if (sourceType is not null)
        {
            type = mining.MapToSnowflakeType(sourceType);
        }
        // Only two actions are written: "replace" when the port marks itself a replacement,
        // otherwise "add".
        var action = "add";
        if (port.GetMiningIsReplacement()) action = "replace";
        // A null expression is stored as an empty string and any other is trimmed, so the recorded
        // expression is never null.
        return new DerivedColumnRecord(name, expression?.Trim() ?? string.Empty, action)
        {
            Table = EtlTestbedPaths.Absent(destinations.OwningTableOf(port, mining)),
            Type = type,
            // The resolved source type, independent of Type, which is the
            // mapped Snowflake spelling.
            SourceType = sourceType,
            Precision = EtlTestbedPaths.ParseInt(port.GetMiningDeclaredSize()),
            Scale = EtlTestbedPaths.ParseInt(port.GetMiningScale()),
            IsInteger = category.IsInteger,
            IsNumber = category.IsNumber,
            IsString = category.IsString,
            IsDate = category.IsDate,
            IsBoolean = category.IsBoolean,
            IsBinary = category.IsBinary,
            ValueExpression = parsed?.Shape.Accept(visitor),
            Inputs = EtlTestbedPaths.AbsentWhenEmpty(inputs),
        };
    }
}
