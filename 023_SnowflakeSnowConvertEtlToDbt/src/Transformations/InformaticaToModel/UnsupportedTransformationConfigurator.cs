/*
 * Acts as the catch-all configurator: IsApplicable always returns true and Kind is Default, so any
 * instance no other configurator takes can become an UnsupportedTransformation placeholder. When
 * the instance's transformation definition is found, its output ports become columns and the raw
 * XML of the definition and its incoming connectors is kept as the original text. When no
 * definition is found and the instance is a mapplet, the output columns come from the mapplet's
 * interface transformation, and a fixed explanatory text is used instead. Any other unresolved
 * instance only produces a logged warning and a stub with no columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using IssueName = Miberia.Snow.Issues.IssueName;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

[Export(typeof(ITransformationConfigurator<
    InfPcInstanceElement,
    InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class UnsupportedTransformationConfigurator : BaseInformaticaPowerCenterConfigurator,
    ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
    private readonly ILogger logger;

    [ImportingConstructor]
    public UnsupportedTransformationConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory, ILogger logger)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        this.logger = logger;
    }

    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        return true;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.Default;

    public Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext)
    {
        var transformation = new UnsupportedTransformation();
        SetupDefaultProperties(instance, transformation, projectionContext);

        var lookupService = powrmartLookupServiceFactory.Create(projectionContext);

        // Both variables refer to the same object, so setting properties through either one
        // changes the same transformation.
        var unsupportedTransformation = transformation;
        // The not-converted issue code is set before the lookup, so it is present on all three
        // paths, including the warning-only one.
        unsupportedTransformation.IssueCodeForNotConverted = IssueName.UnsupportedTransformation;

        if (lookupService.TryGetTransformationDefinition(instance, out var transformationDef, out var definitionName))
        {
            transformation.DeclarationName = definitionName;

            var outputColumns = new List<Column>();
            var connectedFieldMap = ConnectedFieldsHelper.GetUpstreamFieldMap(lookupService, instance);

            foreach (var transformField in transformationDef.TransformFields)
            {
                // The port type is trimmed before the check, so surrounding whitespace in the
                // source XML does not stop a port from being recognised as an output.
                if (IsOutputPort(transformField.PortType.Value.AsString().Trim()))
                {
                    var fieldName = transformField.Name.Value.AsString();
                    var column = new ColumnExpression
                    {
                        Name = fieldName,
                        DataType = transformField.DataType.Value.AsString() ?? DefaultDataType,
                        Precision = 0,
                        Expression = transformField.Expression.Value?.Value.AsString() ?? string.Empty
                    };

                    // A field whose name is found in the upstream map records that connected
                    // expression as its passthrough origin.
                    if (!string.IsNullOrEmpty(fieldName)
                        && connectedFieldMap.TryGetValue(fieldName, out var upstreamExpr))
                    {
                        column.PassthroughOrigin = upstreamExpr;
                    }

                    outputColumns.Add(column);
                }
            }

            var commentText = GetCommentText(instance, transformationDef, lookupService);

            unsupportedTransformation.OriginalTransformationText = commentText;
            unsupportedTransformation.OutputColumns.AddRange(outputColumns);
        }
        else if ("Mapplet".Equals(instance.TransformationType.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase))
        {
            ConfigureUnsupportedMapplet(instance, projectionContext, unsupportedTransformation);
        }
        else
        {
            logger.LogWarning(
                "UnsupportedTransformationConfigurator could not resolve a transformation definition for non-mapplet instance '{InstanceName}' of type '{TransformationType}'; the placeholder stub will have no output columns",
                instance.Name.Value.AsString(),
                instance.TransformationType.Value?.Value.AsString());
        }

        return transformation;
    }

    private void ConfigureUnsupportedMapplet(
        InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext,
        UnsupportedTransformation unsupportedTransformation)
    {
        // Repeats the caller's mapplet check, so this method does nothing when it is called for
        // any other instance type.
        if (!"Mapplet".Equals(instance.TransformationType.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        var instanceName = instance.Name.Value.AsString() ?? string.Empty;
        var (mappletName, folderName) = ResolveMappletNameAndFolder(instanceName, instance, projectionContext);

        var mapplet = FindMapplet(mappletName, folderName, projectionContext);
        // When the mapplet cannot be found, the stub keeps no declaration name, no columns and no
        // original text from this method.
        if (mapplet is null)
        {
            return;
        }

        const char Separator = '.';
        // The declaration name joins the folder and the mapplet name with a dot; folder F1 and
        // mapplet M_X give F1.M_X.
        var definitionName = $"{folderName}{Separator}{mappletName}";
        unsupportedTransformation.DeclarationName = definitionName;

        // Output columns come from the mapplet's interface transformation; if there is none, the
        // placeholder text is still set but no columns are added.
        var outputTransformation = InfPcExtensionUtils.GetMappletInterfaceTransformation(mapplet);

        if (outputTransformation is not null)
        {
            foreach (var transformField in outputTransformation.TransformFields)
            {
                if (IsOutputField(transformField))
                {
                    unsupportedTransformation.OutputColumns.Add(new ColumnExpression
                    {
                        Name = transformField.Name.Value.AsString() ?? string.Empty,
                        DataType = transformField.DataType.Value.AsString() ?? DefaultDataType,
                        Precision = 0,
                        Expression = string.Empty
                    });
                }
            }
        }

        unsupportedTransformation.OriginalTransformationText =
            $" This intermediate model is a non-translated placeholder for the mapping instance '{instanceName}' " +
            $"of the unsupported mapplet '{definitionName}'. Manual intervention is required to recover the original logic.";
    }

    /// <summary>
    /// Builds the text as a newline, the definition's XML, a newline and a marker comment, then
    /// each incoming connector's XML followed by a newline.
    /// </summary>
    private static string GetCommentText(InfPcInstanceElement instance, InfPcTransformation transformationDef, IPowrmartLookupService powrmartLookupService)
    {
        var commentBuilder = new StringBuilder();
        commentBuilder.Append(Environment.NewLine);
        commentBuilder.Append(GetTransformationText(transformationDef));
        commentBuilder.Append(Environment.NewLine);
        commentBuilder.Append("<!-- Incoming connectors -->");
        commentBuilder.Append(Environment.NewLine);

        var connectors = powrmartLookupService.GetConnectorsToInstance(instance);
        foreach (var connector in connectors)
        {
            commentBuilder.Append(GetConnectorText(connector));
            commentBuilder.Append(Environment.NewLine);
        }

        return commentBuilder.ToString();
    }

    /// <summary>
    /// The XML is indented and has no XML declaration; the writer is flushed before ToString so
    /// that buffered output is included in the returned string.
    /// </summary>
    private static string GetTransformationText(InfPcTransformation instance)
    {
        var stringWriter = new StringWriter();
        var xmlTextWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true });

        instance.WriteTo(xmlTextWriter);

        xmlTextWriter.Flush();
        stringWriter.Flush();

        return stringWriter.ToString();
    }

    /// <summary>
    /// Uses the same writer settings and flush order as GetTransformationText, so connector XML
    /// matches the definition's formatting.
    /// </summary>
    private static string GetConnectorText(InfPcConnector connector)
    {
        var stringWriter = new StringWriter();
        var xmlTextWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true });

        connector.WriteTo(xmlTextWriter);

        xmlTextWriter.Flush();
        stringWriter.Flush();

        return stringWriter.ToString();
    }
}
