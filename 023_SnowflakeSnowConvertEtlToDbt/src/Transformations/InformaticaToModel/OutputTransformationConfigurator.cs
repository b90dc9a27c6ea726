/*
 * Builds an OutputTransformation for an instance of type "Output Transformation". Every port of
 * its definition goes into Columns, and each input port goes into InputColumns. Each input port
 * also produces an output column, which points at the upstream field connected to it. That output
 * column takes the name and type of the mapplet interface port that refers to it, if there is one.
 * Exposed ports are read only when the pipeline container is a mapplet with an interface
 * transformation. If the definition lookup fails, only the default properties are set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Configures an Output Transformation instance.
/// Resolves the TRANSFORMATION definition to extract its input port schema
/// and marks each as an AliasReference to the upstream source field.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata(
    nameof(IConfiguratorTargetMetadata.SupportsSnowflakeScripting),
    true /* Supports snowflake scripting */)]
public class OutputTransformationConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    /// <summary>
    /// Only interface ports in this mapplet group, compared ignoring case, count as exposed output
    /// ports.
    /// </summary>
    private const string OutputMappletGroup = "OUTPUT";

    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

    [ImportingConstructor]
    public OutputTransformationConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
    }

    public Transformations.Common.ConfiguratorKind Kind => Transformations.Common.ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        // The type string is compared with exact, case-sensitive equality.
        return instance.TransformationType.Value?.Value.AsString() == "Output Transformation";
    }

    public Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext)
    {
        var transformation = new OutputTransformation();
        SetupDefaultProperties(instance, transformation, projectionContext);

        var service = powrmartLookupServiceFactory.Create(projectionContext);
        service.TryGetTransformationDefinition(instance, out var transformationDef, out var declarationName);

        // If the lookup fails, DeclarationName and the column lists keep whatever
        // SetupDefaultProperties gave them.
        if (transformationDef != null)
        {
            transformation.DeclarationName = declarationName;

            List<Column> columns = new();
            List<Column> inputColumns = new();
            List<Column> outputColumns = new();
            var exposedOutputPortsByInternalName = GetExposedOutputPorts(projectionContext);
            var upstreamFieldMap = ConnectedFieldsHelper.GetUpstreamFieldMap(service, instance);

            foreach (var field in transformationDef.TransformFields)
            {
                var fieldName = field.Name.Value?.AsString() ?? string.Empty;
                var column = new Column
                {
                    Name = fieldName,
                    DataType = field.DataType.Value?.AsString() ?? DefaultDataType,
                    Precision = int.TryParse(field.Precision.Value?.AsString(), out var fieldPrecision) ? fieldPrecision : 0,
                    Scale = int.TryParse(field.Scale.Value?.Value.AsString(), out var fieldScale) ? fieldScale : 0
                };
                columns.Add(column);

                var portType = field.PortType.Value.AsString()?.Trim() ?? string.Empty;
                // This Contains test is ordinal and case-sensitive. Input/output ports also match,
                // while ports without the input marker appear only in Columns.
                if (portType.Contains(InputPortType))
                {
                    inputColumns.Add(column);
                    outputColumns.Add(BuildExposedOutputColumn(
                        column,
                        fieldName,
                        exposedOutputPortsByInternalName,
                        upstreamFieldMap));
                }
            }

            // The three lists replace any columns set earlier instead of being added to them.
            transformation.Columns = columns;
            transformation.InputColumns = inputColumns;
            transformation.OutputColumns = outputColumns;
        }

        return transformation;
    }

    /// <summary>
    /// Example: internal port CUST_ID is fed by upstream ID and exposed as CustomerId, so the
    /// result is named CustomerId, uses the exposed type and references ID. If nothing exposes the
    /// port and the upstream name matches the internal name, ignoring case, the internal Column
    /// object itself is returned. In that case the same object also sits in Columns and
    /// InputColumns.
    /// </summary>
    private static Column BuildExposedOutputColumn(
        Column internalColumn,
        string internalName,
        IReadOnlyDictionary<string, (string Name, string DataType, int Precision, int Scale)> exposedPortsByInternalName,
        IReadOnlyDictionary<string, string> upstreamPortsByInternalName)
    {
        // An unconnected port references its own internal name.
        var tableColumnReference = upstreamPortsByInternalName.GetValueOrDefault(internalName, internalName);
        if (!exposedPortsByInternalName.TryGetValue(internalName, out var exposedPort))
        {
            if (tableColumnReference.Equals(internalName, StringComparison.OrdinalIgnoreCase))
            {
                return internalColumn;
            }

            // A port that is not exposed but whose upstream name differs keeps its internal name
            // and type, and only gains the upstream reference.
            exposedPort = (internalName, internalColumn.DataType, internalColumn.Precision, internalColumn.Scale);
        }

        var output = new Column
        {
            Name = exposedPort.Name,
            DataType = exposedPort.DataType,
            Precision = exposedPort.Precision,
            Scale = exposedPort.Scale,
            TableColumnReference = tableColumnReference
        };

        return output;
    }

    /// <summary>
    /// The result is keyed by RefField, ignoring case, because BuildExposedOutputColumn looks ports
    /// up by their internal name.
    /// </summary>
    private static Dictionary<string, (string Name, string DataType, int Precision, int Scale)> GetExposedOutputPorts(
        InformaticaProjectionContext projectionContext)
    {
        var exposedPorts = new Dictionary<string, (string Name, string DataType, int Precision, int Scale)>(
            StringComparer.OrdinalIgnoreCase);
        if (projectionContext.PipelineContainer is not InfPcMapplet mapplet)
        {
            return exposedPorts;
        }

        var interfaceTransformation = mapplet.GetMappletInterfaceTransformation();
        if (interfaceTransformation is null)
        {
            return exposedPorts;
        }

        foreach (var transformField in interfaceTransformation.TransformFields)
        {
            if (!OutputMappletGroup.Equals(transformField.MappletGroup.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var refFieldName = transformField.RefField.Value?.Value.AsString();
            // An interface port without RefField cannot be matched to an internal port, so it is
            // skipped.
            if (string.IsNullOrEmpty(refFieldName))
            {
                continue;
            }

            // The exposed name falls back to the referenced internal name, and the data type falls
            // back to DefaultDataType.
            var exposedName = transformField.Name.Value.AsString() ?? refFieldName;
            var dataType = transformField.DataType.Value.AsString() ?? DefaultDataType;
            var precision = int.TryParse(transformField.Precision.Value?.AsString(), out var parsedPrecision)
                ? parsedPrecision
                : 0;
            var scale = int.TryParse(transformField.Scale.Value?.Value.AsString(), out var parsedScale)
                ? parsedScale
                : 0;

            // If two exposed ports reference the same internal field, the later one wins.
            exposedPorts[refFieldName] = (exposedName, dataType, precision, scale);
        }

        return exposedPorts;
    }
}
