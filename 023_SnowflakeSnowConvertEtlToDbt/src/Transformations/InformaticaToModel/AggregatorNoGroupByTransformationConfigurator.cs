using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;
using IPowrmartLookupServiceFactory = Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IPowrmartLookupServiceFactory;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Converts an Informatica <c>Aggregator</c> that carries no GROUP BY ports into a single-row aggregate
/// transformation.
///
/// When every row provably reaches the Aggregator through order-preserving passthroughs from a single Sorter, that
/// Sorter's keys become the <c>LAST_ROW</c> order. Input ports fed by an upstream <c>Expression</c> output whose
/// formula is a literal are recorded as constant pass-through columns.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class AggregatorNoGroupByTransformationConfigurator
    : BaseInformaticaPowerCenterConfigurator,
        ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
    private readonly IEtlVariableReferenceExtractionService variableReferenceService;

    [ImportingConstructor]
    public AggregatorNoGroupByTransformationConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
        [Import("InfPcToDbtAndSnowflakeScripting")] IEtlVariableReferenceExtractionService variableReferenceService
    )
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        this.variableReferenceService = variableReferenceService;
    }

    public Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        var transformation = new AggregatorNoGroupByTransformation();
        SetupDefaultProperties(instance, transformation, context);
        var powrmartLookupService = powrmartLookupServiceFactory.Create(context);
        if (!powrmartLookupService.TryGetTransformationDefinition(
                instance,
                out var transformationDefinition,
                out var declarationName))
        {
            throw new NotSupportedException("Definition not found");
        }

        transformation.DeclarationName = declarationName;

        foreach (var transformField in transformationDefinition.TransformFields)
        {
            var column = CreateColumnWithPrecision(transformField, includeLocalPorts: true);
            // Every field must land in at least one column list. A field with no recognised port
            // kind throws rather than being silently dropped.
            var wasAdded = false;
            // A port that is both input and output (an input-output variable) must be in both lists, so the generated
            // dbt model can feed it to the aggregate and still select it back out.
            if (IsOutputField(transformField) || IsInputOutputField(transformField) || IsLocalField(transformField))
            {
                transformation.OutputColumns.Add(column);
                wasAdded = true;
            }

            if (IsInputField(transformField) || IsInputOutputField(transformField))
            {
                transformation.InputColumns.Add(column);
                wasAdded = true;
            }

            if (!wasAdded)
            {
                throw new NotSupportedException();
            }

            transformation.Columns.Add(column);
        }

        CollectVariableReferences(transformationDefinition, transformation, context, variableReferenceService);

        var instancesByName = IndexInstancesByName(context);
        // An empty list here means no row order could be proven.
        transformation.OrderSpecifiers = ResolveProvenLastRowOrder(
            instance,
            transformationDefinition,
            instancesByName,
            powrmartLookupService);
        transformation.ConstantPassthroughColumnNames = ResolveConstantPassthroughPorts(
            instance,
            instancesByName,
            powrmartLookupService);
        return transformation;
    }

    /// <summary>
    /// Pure aggregates whose result does not depend on the order rows reach the Aggregator, so an order-preserving
    /// pass-through is enough to make the single output row deterministic.
    /// </summary>
    private static readonly HashSet<string> OrderIndependentAggregateNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "count",
        "sum",
        "avg",
        "min",
        "max",
    };

    /// <summary>
    /// Proves that every row the Aggregator sees entered it through an order-preserving path from a single Sorter,
    /// returning that Sorter's key as the <c>LAST_ROW</c> order when so, otherwise an empty array.
    ///
    /// Case-insensitive sorters are rejected; a DISTINCT sorter orders by every one of its ports.
    /// </summary>
    private static IReadOnlyList<OrderSpecifier> ResolveProvenLastRowOrder(
        InfPcInstanceElement instance,
        InfPcTransformation aggregatorDef,
        Dictionary<string, InfPcInstanceElement> instancesByName,
        IPowrmartLookupService lookupService)
    {
        // Any local (variable) port disqualifies the proof, so such an Aggregator always gets no
        // order.
        if (aggregatorDef.TransformFields.Any(IsLocalField))
        {
            return Array.Empty<OrderSpecifier>();
        }

        InfPcInstanceElement? sorter = null;
        // The group chosen at each Router must be the same for every incoming connector.
        var groupPerConnector = new Dictionary<string, string>(StringComparer.Ordinal);
        var sorterPortByInputPort = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var connector in lookupService.GetConnectorsToInstance(instance))
        {
            // Materialize once so the single-Sorter comparison checks the same element that is later resolved.
            var hops = WalkUpstream(connector, instancesByName, lookupService, throughSorter: false).ToList();
            foreach (var hop in hops)
            {
                if (hop.Type != RouterTransformationType)
                {
                    continue;
                }

                var routeName = hop.Instance.Name.Value.AsString() ?? string.Empty;
                // A port with no group is recorded as an empty string, so two ungrouped hops
                // through the same Router still compare equal.
                var selectedGroup = hop.Port?.Group.Value?.Value.AsString() ?? string.Empty;
                // A Router reached by several connectors must resolve to the same group each time.
                // Otherwise rows from different groups would mix and no single order holds.
                if (!groupPerConnector.TryAdd(routeName, selectedGroup) &&
                    groupPerConnector[routeName] != selectedGroup)
                {
                    return Array.Empty<OrderSpecifier>();
                }
            }

            var lastHop = hops.LastOrDefault();
            // An empty walk yields a default tuple whose Type is null, so it fails the Sorter
            // check. Every connector must end at the same Sorter instance.
            if (lastHop.Type != SorterTransformationType || (sorter != null && sorter != lastHop.Instance))
            {
                return Array.Empty<OrderSpecifier>();
            }

            sorter = lastHop.Instance;
            sorterPortByInputPort[connector.ToField.Value.AsString() ?? string.Empty] = lastHop.Field;
        }

        if (sorter == null ||
            !lookupService.TryGetTransformationDefinition(sorter, out var sorterDef, out _))
        {
            return Array.Empty<OrderSpecifier>();
        }

        var inputPortBySorterPort = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (inputPort, sorterPort) in sorterPortByInputPort)
        {
            // When several Aggregator inputs read the same Sorter port, only the first mapping is
            // kept.
            inputPortBySorterPort.TryAdd(sorterPort, inputPort);
        }

        var sorterKeys = BuildSorterKeyOrder(sorterDef);
        // Every Sorter key must reach the Aggregator, because the order is expressed in terms of
        // Aggregator input ports. A Sorter with no keys proves nothing.
        if (sorterKeys.Count == 0 || !sorterKeys.All(key => inputPortBySorterPort.ContainsKey(key.ColumnName)))
        {
            return Array.Empty<OrderSpecifier>();
        }

        if (IsCaseInsensitiveSorter(sorterDef))
        {
            return Array.Empty<OrderSpecifier>();
        }

        if (IsDistinctSorter(sorterDef))
        {
            var distinctSpecifiers = new List<OrderSpecifier>();
            // A DISTINCT Sorter orders by every port in declaration order. A port with no sort
            // direction takes the enum default, and all ports share the first key's null
            // treatment. If any Sorter port does not reach the Aggregator, no order is returned.
            foreach (var sorterField in sorterDef.TransformFields)
            {
                var sorterFieldName = sorterField.Name.Value.AsString() ?? string.Empty;
                if (!inputPortBySorterPort.TryGetValue(sorterFieldName, out var inputFieldName))
                {
                    return Array.Empty<OrderSpecifier>();
                }

                distinctSpecifiers.Add(
                    new OrderSpecifier(
                        inputFieldName,
                        GetSortDirection(sorterField).GetValueOrDefault(),
                        sorterKeys[0].NullTreatedLow,
                        false));
            }

            return distinctSpecifiers;
        }

        var specifiers = sorterKeys
            .Select(key => new OrderSpecifier(
                inputPortBySorterPort[key.ColumnName],
                key.Direction,
                key.NullTreatedLow,
                false))
            .ToList();

        // Every input-output port fed by the Sorter must be one of its keys, and every output port must be a single
        // order-independent aggregate.
        var sorterKeyNames = sorterKeys.Select(key => key.ColumnName).ToHashSet(StringComparer.OrdinalIgnoreCase);

        var passthroughFields = aggregatorDef.TransformFields.Where(IsInputOutputField).ToList();
        var outputFields = aggregatorDef.TransformFields.Where(IsOutputField).ToList();
        // Only pass-through ports fed by the Sorter are checked; pass-through ports from other
        // sources are skipped here.
        if (!passthroughFields
                .Select(f => f.Name.Value.AsString() ?? string.Empty)
                .Where(sorterPortByInputPort.ContainsKey)
                .All(name => sorterKeyNames.Contains(sorterPortByInputPort[name])) ||
            !outputFields.All(field => IsSingleOrderIndependentAggregate(field.Expression.Value?.Value.AsString() ?? string.Empty)))
        {
            return Array.Empty<OrderSpecifier>();
        }

        return specifiers;
    }

    /// <summary>
    /// Names of the input ports whose incoming connection leads back, through order-preserving passthroughs and
    /// Sorters, to an upstream <c>Expression</c> output whose formula is a literal.
    /// </summary>
    private static HashSet<string> ResolveConstantPassthroughPorts(
        InfPcInstanceElement instance,
        Dictionary<string, InfPcInstanceElement> instancesByName,
        IPowrmartLookupService lookupService)
    {
        var constantPorts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var connector in lookupService.GetConnectorsToInstance(instance))
        {
            // An empty walk yields a default tuple with a null Type, so it never counts as a
            // constant.
            var terminal = WalkUpstream(connector, instancesByName, lookupService, throughSorter: true).LastOrDefault();
            if (terminal.Type == "Expression" &&
                terminal.Port != null &&
                IsOutputField(terminal.Port) &&
                IsLiteralExpression(terminal.Port.Expression.Value?.Value.AsString() ?? string.Empty))
            {
                constantPorts.Add(connector.ToField.Value.AsString() ?? string.Empty);
            }
        }

        return constantPorts;
    }

    private static bool IsLiteralExpression(string expression)
    {
        try
        {
            var parser = new Snowflake.SnowConvert.InfExpr.Parser.InfExprParser();
            return parser.ParseExpr(expression) switch
            {
                Snowflake.SnowConvert.InfExpr.AST.InfExprLiteralExpr => true,
                Snowflake.SnowConvert.InfExpr.AST.InfExprNegative
                {
                    Expr: Snowflake.SnowConvert.InfExpr.AST.InfExprLiteralExpr
                    {
                        Value.Kind: Snowflake.SnowConvert.InfExpr.AST.LiteralKind.Number
                            or Snowflake.SnowConvert.InfExpr.AST.LiteralKind.RealNumber,
                    },
                } => true,
                Snowflake.SnowConvert.InfExpr.AST.InfExprPositive
                {
                    Expr: Snowflake.SnowConvert.InfExpr.AST.InfExprLiteralExpr
                    {
                        Value.Kind: Snowflake.SnowConvert.InfExpr.AST.LiteralKind.Number
                            or Snowflake.SnowConvert.InfExpr.AST.LiteralKind.RealNumber,
                    },
                } => true,
                Snowflake.SnowConvert.InfExpr.AST.InfExprIdAccess { Id: var identifier } =>
                    identifier.Text.Equals("NULL", StringComparison.OrdinalIgnoreCase),
                _ => false,
            };
        }
        catch (Exception)
        {
            // A formula that fails to parse is treated as non-constant rather than failing the
            // whole conversion.
            return false;
        }
    }

    /// <summary>
    /// Walks from an incoming connector back toward the pipeline segment's sources, yielding each visited instance
    /// with its type, the port through which the walk entered it, and that port's definition. The walk continues only
    /// through order-preserving passthroughs (and Sorters, when <paramref name="throughSorter"/> is set) and through
    /// Routers by way of the port's referenced input; it stops at any other transformation type.
    /// </summary>
    private static IEnumerable<(
            InfPcInstanceElement? Instance,
            string? Type,
            string Field,
            InfPcTransformField? Port)> WalkUpstream(
        InfPcConnector connector,
        Dictionary<string, InfPcInstanceElement> instancesByName,
        IPowrmartLookupService lookupService,
        bool throughSorter)
    {
        var hops = 0;
        // The hop limit is one more than the number of instances, so a cycle in the connectors
        // ends the walk instead of looping forever. A walk never yields more than that many hops.
        while (hops <= instancesByName.Count)
        {
            if (!instancesByName.TryGetValue(connector.FromInstance.Value.AsString() ?? string.Empty, out var from) ||
                !lookupService.TryGetTransformationDefinition(from, out var definition, out _))
            {
                yield break;
            }

            var fromField = connector.FromField.Value.AsString() ?? string.Empty;
            var type = from.TransformationType.Value?.Value.AsString();
            var port = definition.TransformFields.FirstOrDefault(
                field => field.Name.Value.AsString() == fromField);
            yield return (from, type, fromField, port);

            string? upstreamPort;
            if (port != null &&
                type != null &&
                IsInputOutputField(port) &&
                (PassthroughOrderPreservingTypes.Contains(type) ||
                    throughSorter && SorterTransformationType.Equals(type, StringComparison.OrdinalIgnoreCase)))
            {
                // An input-output port keeps its name across the instance, so the walk follows the
                // incoming connector that targets the same port name.
                upstreamPort = fromField;
            }
            else if (port != null && type == RouterTransformationType)
            {
                // A Router output port is not connected upstream under its own name. The walk
                // continues through the input port it references.
                upstreamPort = port.RefField.Value?.Value.AsString();
            }
            else
            {
                yield break;
            }

            var next = lookupService.GetConnectorsToInstance(from)
                .FirstOrDefault(candidate => candidate.ToField.Value.AsString() == upstreamPort);
            if (next == null)
            {
                yield break;
            }

            connector = next;
            hops++;
        }
    }

    private static Dictionary<string, InfPcInstanceElement> IndexInstancesByName(
        InformaticaProjectionContext context)
    {
        var index = new Dictionary<string, InfPcInstanceElement>(StringComparer.Ordinal);
        foreach (var instance in context.PipelineContainer.GetInstances())
        {
            // A null name is indexed as an empty string, and duplicate names keep the first
            // instance.
            index.TryAdd(instance.Name.Value.AsString() ?? string.Empty, instance);
        }

        return index;
    }

    /// <summary>
    /// True when the whole expression is a single call to one of the order-independent aggregates, such as
    /// <c>count(id)</c> or <c>sum(price * qty)</c>. Parentheses inside quoted strings are ignored.
    /// </summary>
    private static bool IsSingleOrderIndependentAggregate(string expression)
    {
        var trimmed = expression.Trim();
        var openParenthesis = trimmed.IndexOf('(');
        // A missing parenthesis, or one at index 0 such as "(sum(a))", leaves no function name and
        // is rejected.
        if (openParenthesis <= 0 ||
            !OrderIndependentAggregateNames.Contains(trimmed[..openParenthesis].Trim()))
        {
            return false;
        }

        var depth = 0;
        var inString = false;
        for (var index = openParenthesis; index < trimmed.Length; index++)
        {
            var character = trimmed[index];
            if (character == '\'')
            {
                // A quote toggles string mode, so a doubled quote inside a string toggles twice
                // and leaves the mode unchanged.
                inString = !inString;
            }
            else if (!inString && character == '(')
            {
                depth++;
            }
            else if (!inString && character == ')')
            {
                depth--;
                if (depth == 0)
                {
                    // The aggregate's closing parenthesis must be the last character. For "sum(a)
                    // + 1" the depth returns to zero at index 5, which is not the last index, so
                    // the result is false. For "count(id)" it is true.
                    return index == trimmed.Length - 1;
                }
            }
        }

        // Unbalanced parentheses never bring the depth back to zero, so such expressions are
        // rejected.
        return false;
    }

    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        if (instance.TransformationType.Value?.Value.AsString() != AggregatorTransformationType)
        {
            return false;
        }

        var powrmartLookupService = powrmartLookupServiceFactory.Create(context);
        if (!powrmartLookupService.TryGetTransformationDefinition(
                instance,
                out var transformationDefinition,
                out _))
        {
            return false;
        }

        // The configurator applies only when no port has the group expression type.
        return !transformationDefinition.TransformFields.Any(
            field => field.ExpressionType.Value?.Value.AsString() == GroupFieldExpressionType);
    }

    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;
}
