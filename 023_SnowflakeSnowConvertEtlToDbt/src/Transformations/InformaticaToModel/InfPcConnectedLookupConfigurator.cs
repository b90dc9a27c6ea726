/*
 * Turns an Informatica PowerCenter connected lookup instance into a lookup model and decides which
 * instances qualify. IsApplicable accepts only matched lookups that are not flat-file sourced and
 * that name a lookup table or carry a SQL override. CreateAndConfigure builds the base lookup and
 * drops unused input-only columns by checking the definition's fields, the incoming connectors and
 * the conditions. It then configures the dynamic cache and sets a connection dialect, which is
 * resolved only when every driving session uses the "$Target" connection.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Dialects;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

[Export(typeof(ITransformationConfigurator<
    InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class InfPcConnectedLookupConfigurator : LookupConfigurator,
    ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    /// <summary>
    /// Connection value that every collected session connection must equal, after trimming and
    /// ignoring case, before a target dialect is attached.
    /// </summary>
    private const string TargetConnection = "$Target";
    private readonly IEtlDialectCollectorService dialectCollector;

    [ImportingConstructor]
    public InfPcConnectedLookupConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
        IEtlDialectCollectorService dialectCollector)
        : base(powrmartLookupServiceFactory)
    {
        this.dialectCollector = dialectCollector;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(
        InfPcInstanceElement pipelineElement,
        InformaticaProjectionContext context)
    {
        if (!TryMatchConnectedLookup(
                pipelineElement,
                context,
                out var transformationDef) ||
            transformationDef == null)
            return false;

        var sourceType = InformaticaProjectionHelper.GetAttributeValue(
            transformationDef.TableAttributes,
            SourceTypeAttribute);
        // Flat-file lookups are rejected here, whatever their table name or override.
        if (string.Equals(
                sourceType,
                FlatFileSourceTypeValue,
                StringComparison.OrdinalIgnoreCase))
            return false;

        var lookupTableName = InformaticaProjectionHelper.GetAttributeValue(
            transformationDef.TableAttributes,
            LookupTableNameAttribute);
        var sqlOverride = InformaticaProjectionHelper.GetAttributeValue(
            transformationDef.TableAttributes,
            SqlOverrideAttribute);

        // A non-blank lookup table name or a non-blank SQL override is enough; when both are blank
        // the instance is not handled here.
        return !string.IsNullOrWhiteSpace(lookupTableName) ||
               !string.IsNullOrWhiteSpace(sqlOverride);
    }

    public Transformation CreateAndConfigure(
        InfPcInstanceElement source,
        InformaticaProjectionContext context)
    {
        var infPcConnectedLookup = CreateAndConfigureBase<InfPcConnectedLookup>(source, context);
        var lookupService = cdc.Create(context);
        // When the definition cannot be found, the base model is returned as built, with no column
        // pruning, cache setup or dialect.
        if (!lookupService.TryGetTransformationDefinition(
                source,
                out var transformationDef,
                out _) ||
            transformationDef == null)
            return infPcConnectedLookup;

        var inputOnlyPortNames = transformationDef.TransformFields
            .Where(IsInputField)
            .Select(field => field.Name.Value.AsString())
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var boundInputPortNames = lookupService
            .GetConnectorsToInstance(source)
            .Select(connector => connector.ToField.Value.AsString())
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var conditionPortNames = infPcConnectedLookup.Conditions
            .SelectMany(condition => new[] { condition.Left, condition.Right })
            .Where(name => !string.IsNullOrEmpty(name))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Keeps every column that is not input-only, and keeps an input-only column only when a
        // connector feeds it or a condition names it, all compared ignoring case. For example, an
        // input-only port IN_KEY with no connector and no condition reference is removed, but it
        // is kept if it is a condition's right side.
        infPcConnectedLookup.InputColumns = infPcConnectedLookup.InputColumns
            .Where(column =>
                !inputOnlyPortNames.Contains(column.Name) ||
                boundInputPortNames.Contains(column.Name) ||
                conditionPortNames.Contains(column.Name))
            .ToList();

        ConfigureDynamicLookupCache(infPcConnectedLookup, transformationDef);
        // A null result leaves the dialect unset, which happens when the connection is not the
        // target one or when the targets do not agree on one dialect.
        infPcConnectedLookup.ConnectionDialect = ResolveTargetConnectionDialect(
            source,
            transformationDef,
            lookupService,
            context);

        return infPcConnectedLookup;
    }

    private SourceLanguage? ResolveTargetConnectionDialect(
        InfPcInstanceElement source,
        InfPcTransformation transformationDef,
        IPowrmartLookupService lookupService,
        InformaticaProjectionContext context)
    {
        // Fallback connection taken from the instance and definition attributes. It is used for
        // any session without its own non-blank value, and alone when there are no driving
        // sessions.
        var mappingConnection = InformaticaProjectionHelper.GetEffectiveAttributeValue(
            source.TableAttributes,
            transformationDef.TableAttributes,
            "Connection Information");
        var instanceName = source.Name.Value.AsString()?.Trim() ?? string.Empty;
        // Yields one value per driving session of this pipeline: the first non-blank Connection
        // Information of a Lookup Procedure instance whose trimmed name matches this instance
        // (ignoring case), or else the fallback.
        var connections = context
            .GetDrivingSessions(context.PipelineContainer.GetName()?.Trim() ?? string.Empty)
            .Select(session => session.TransformationInstances
                .Where(instance => string.Equals(
                    instance.TransformationType,
                    "Lookup Procedure",
                    StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(
                        instance.SInstanceName?.Trim(),
                        instanceName,
                        StringComparison.OrdinalIgnoreCase))
                .Select(instance => instance.Attributes.GetValueOrDefault("Connection Information"))
                .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value)) ?? mappingConnection)
            .DefaultIfEmpty(mappingConnection);

        // Each collected value must equal $Target after trimming, so a null fallback with no
        // session override returns null.
        if (!connections.All(connection => string.Equals(
                connection?.Trim(),
                TargetConnection,
                StringComparison.OrdinalIgnoreCase)))
            return null;

        // Collects the database types of the pipeline's TARGET instances that resolve to a target
        // definition and have a known SQL dialect, maps each type to a dialect and removes
        // duplicates.
        var candidateDialects = context.PipelineContainer.GetInstances()
            .Where(instance => string.Equals(
                instance.Type.Value?.Value.AsString(),
                "TARGET",
                StringComparison.OrdinalIgnoreCase))
            .Select(lookupService.GetTargetDefinition)
            .OfType<InfPcTarget>()
            .Select(target => target.DatabaseType.Value.AsString() ?? string.Empty)
            .Where(dialectCollector.HasSqlDialect)
            .Select(databaseType => dialectCollector.MapDatabaseTypeToDialect(databaseType, null))
            .Distinct()
            .ToList();

        // Two targets mapping to the same dialect leave one entry, which is returned; no targets
        // or two different dialects give null.
        return candidateDialects.Count == 1 ? candidateDialects[0] : null;
    }
}
