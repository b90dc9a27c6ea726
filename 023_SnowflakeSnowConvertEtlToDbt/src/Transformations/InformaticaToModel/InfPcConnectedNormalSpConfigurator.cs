/*
 * Builds the model for a connected PowerCenter stored procedure of the Normal type. IsApplicable
 * requires the Stored Procedure transformation type, at least one incoming connector, a resolvable
 * definition and a type that is empty or Normal. CreateAndConfigure sets default properties and
 * then, only when the definition is found, copies the declaration name, procedure name, connection
 * details with a mapping from the loaded connection mappings, the type and the call text. It also
 * sorts each port into column and parameter lists by its port type.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class InfPcConnectedNormalSpConfigurator : BaseInformaticaPowerCenterConfigurator,
    ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    private const string StoredProcedureNameAttribute = "Stored Procedure Name";
    private const string StoredProcedureTypeAttribute = "Stored Procedure Type";
    private const string ReturnOutputPortType = "RETURN/OUTPUT";
    private const int DefaultSubsecondPrecision = 6;
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
    private readonly ILogger logger;
    /// <summary>
    /// Connection name to database and schema pairs, taken once from the loader's result at
    /// construction; the loader builds this dictionary so that names ignore case.
    /// </summary>
    private readonly System.Collections.Generic.IReadOnlyDictionary<string, (string Database, string Schema)> connectionMappings;

    [ImportingConstructor]
    public InfPcConnectedNormalSpConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
        ILogger logger,
        IInfPcConnectionMappingsLoader connectionMappingsLoader)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        this.logger = logger;
        connectionMappings = connectionMappingsLoader.Result.Mappings;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        // Check if this is a Stored Procedure transformation
        if (instance.TransformationType.Value?.Value.AsString() != "Stored Procedure")
        {
            return false;
        }

        var lookupService = powrmartLookupServiceFactory.Create(context);

        // Check if this is a connected stored procedure (has connectors)
        var connectors = lookupService.GetConnectorsToInstance(instance);
        // With no connectors into the instance, the procedure counts as unconnected and is
        // rejected here.
        if (!connectors.Any())
        {
            return false; // This is an unconnected stored procedure
        }

        if (!lookupService.TryGetTransformationDefinition(instance, out var transformationDef, out _))
        {
            return false;
        }

        // Only "Normal" stored procedure types are handled here
        var storedProcType = InformaticaProjectionHelper.GetEffectiveAttributeValue(
            instance.TableAttributes,
            transformationDef.TableAttributes,
            StoredProcedureTypeAttribute);
        // A missing or empty type counts as Normal, and the comparison with Normal ignores case.
        return string.IsNullOrEmpty(storedProcType) ||
               storedProcType.Equals("Normal", StringComparison.OrdinalIgnoreCase);
    }

    public Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        var infPcConnectedNormalSpTransformation = new InfPcConnectedNormalSpTransformation();
        SetupDefaultProperties(instance, infPcConnectedNormalSpTransformation, context);

        var lookupService = powrmartLookupServiceFactory.Create(context);
        // If the definition lookup fails, nothing below is filled in and only the defaults set
        // above remain.
        if (lookupService.TryGetTransformationDefinition(instance, out var transformationDef, out var declarationName))
        {
            // Set the declaration name for use in the template
            infPcConnectedNormalSpTransformation.DeclarationName = declarationName;

            // Extract stored procedure specific attributes and fields
            ExtractTableAttributes(instance, transformationDef, infPcConnectedNormalSpTransformation, context);
            ProcessTransformFields(transformationDef, infPcConnectedNormalSpTransformation);
        }

        return infPcConnectedNormalSpTransformation;
    }

    /// <summary>
    /// Extracts stored procedure specific attributes from the transformation definition
    /// </summary>
    private void ExtractTableAttributes(
        InfPcInstanceElement instance,
        InfPcTransformation transformationDef,
        InfPcConnectedNormalSpTransformation transformation,
        InformaticaProjectionContext context)
    {
        // Extract stored procedure name
        var storedProcName = InformaticaProjectionHelper.GetEffectiveAttributeValue(
            instance.TableAttributes,
            transformationDef.TableAttributes,
            StoredProcedureNameAttribute);
        // Each attribute in this method is assigned only when non-empty, so an absent value leaves
        // the model's existing property as it was.
        if (!string.IsNullOrEmpty(storedProcName))
        {
            transformation.StoredProcedureName = storedProcName;
        }

        // Extract connection information
        var connectionInfo = InformaticaProjectionHelper.GetEffectiveAttributeValue(
            instance.TableAttributes,
            transformationDef.TableAttributes,
            "Connection Information");
        if (!string.IsNullOrEmpty(connectionInfo))
        {
            transformation.ConnectionInformation = connectionInfo;
            // The mapping is resolved from the connection name together with this instance's name
            // and the context, and only when a connection is present.
            transformation.ConnectionMapping =
                InformaticaProjectionHelper.GetStoredProcedureConnectionMapping(
                    connectionMappings,
                    context,
                    instance.Name.Value?.AsString(),
                    connectionInfo);
        }

        // Extract stored procedure type
        var storedProcType = InformaticaProjectionHelper.GetEffectiveAttributeValue(
            instance.TableAttributes,
            transformationDef.TableAttributes,
            StoredProcedureTypeAttribute);
        if (!string.IsNullOrEmpty(storedProcType))
        {
            transformation.StoredProcedureType = storedProcType;
        }

        // Unlike the other attributes, Call Text is read from the definition's attributes alone,
        // not from the instance's.
        var callText = InformaticaProjectionHelper.GetAttributeValue(
            transformationDef.TableAttributes,
            "Call Text");
        if (!string.IsNullOrEmpty(callText))
        {
            transformation.CallText = callText;
        }
    }

    /// <summary>
    /// Processes transform fields for stored procedure parameters
    /// Port types: INPUT, OUTPUT, INPUT/OUTPUT, RETURN/OUTPUT
    /// </summary>
    private void ProcessTransformFields(
        InfPcTransformation transformationDef,
        InfPcConnectedNormalSpTransformation transformation)
    {
        // Extract input/output ports from the XML definition
        foreach (var transformField in transformationDef.TransformFields)
        {
            // Every field is added to Columns whatever its port type; the branches below only
            // decide which parameter and input/output lists it also joins.
            var column = InformaticaProjectionHelper.CreateColumn(transformField);
            var portType = transformField.PortType.Value.AsString();

            transformation.Columns.Add(column);
            // Carry-forward ports still appear as input columns but are kept out of the input and
            // input/output parameter lists; output ports are not checked for this.
            var isCarryForwardPort = IsLinearizerCarryForwardPort(column.Name);

            if (portType == InputPortType)
            {
                if (!isCarryForwardPort)
                {
                    transformation.InputParameterPorts.Add(column);
                }
                transformation.InputColumns.Add(column);
            }
            else if (portType == OutputPortType)
            {
                transformation.OutputParameterPorts.Add(column);
                transformation.OutputColumns.Add(column);
            }
            else if (portType == InputOutputPortType)
            {
                // An INPUT/OUTPUT port goes into both column lists, and into the input/output
                // parameter list unless it is a carry-forward port.
                if (!isCarryForwardPort)
                {
                    transformation.InputOutputParameterPorts.Add(column);
                }
                transformation.InputColumns.Add(column);
                transformation.OutputColumns.Add(column);
            }
            else if (portType == ReturnOutputPortType)
            {
                // Return values are OUTPUT from SP's perspective, so they should go into OutputColumns.
                transformation.ReturnValuePort = column;
                transformation.OutputColumns.Add(column);
            }
            else
            {
                // A port of any other type stays only in Columns and is reported with a warning;
                // it is not rejected.
                logger.LogWarning(
                    "Unrecognized port type '{PortType}' for field '{FieldName}' in Stored Procedure transformation '{TransformationName}'",
                    portType, column.Name, transformation.Name);
            }
        }
    }

    private static bool IsLinearizerCarryForwardPort(string fieldName)
    {
        // Any two adjacent underscores mark the port, compared ordinally: ORDER__ID matches and
        // ORDER_ID does not.
        return fieldName.Contains("__", StringComparison.Ordinal);
    }
}
