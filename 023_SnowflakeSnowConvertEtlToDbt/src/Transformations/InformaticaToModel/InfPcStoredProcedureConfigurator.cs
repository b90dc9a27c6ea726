/*
 * Picks out Stored Procedure instances whose type is something other than Normal and whose call
 * text is non-blank and parses as a SQL function call, and models each one as an
 * InfPcDisconnectedStoredProcedure. Each attribute value comes from GetEffectiveAttributeValue,
 * which receives both the instance's and the definition's table attributes. Connection mappings
 * are loaded once in the constructor and used when resolving the procedure's connection in
 * ConfigureProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class InfPcStoredProcedureConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    private const string AttributeCallText = "Call Text";
    private const string AttributeStoredProcedureType = "Stored Procedure Type";
    private const string AttributeExecutionOrder = "Execution Order";
    /// <summary>
    /// An effective type equal to this value after trimming, compared case-insensitively, rejects
    /// the instance; an empty type rejects it as well.
    /// </summary>
    private const string NormalSpType = "Normal";

    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
    /// <summary>
    /// Taken once from the loader's result at construction, so every call on this instance uses the
    /// same mappings.
    /// </summary>
    private readonly IReadOnlyDictionary<string, (string ConnectionName, string ExtensionName)> connectionMappings;

    [ImportingConstructor]
    public InfPcStoredProcedureConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
        IInfPcConnectionMappingsLoader connectionMappingsLoader)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        connectionMappings = connectionMappingsLoader.Result.Mappings;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        var transformationType = instance.TransformationType.Value?.Value.AsString();
        // Case-insensitive here, so the type's casing doesn't matter for stored procedures.
        if (!InfPcTransformationTypes.StoredProcedure.Equals(transformationType, StringComparison.OrdinalIgnoreCase))
            return false;

        if (!powrmartLookupServiceFactory.Create(context).TryGetTransformationDefinition(instance, out var transformationDef, out _))
            return false;

        var spType = InformaticaProjectionHelper.GetEffectiveAttributeValue(instance.TableAttributes, transformationDef.TableAttributes, AttributeStoredProcedureType)?.Trim();
        if (string.IsNullOrEmpty(spType) || NormalSpType.Equals(spType, StringComparison.OrdinalIgnoreCase))
            return false;

        var callText = InformaticaProjectionHelper.GetEffectiveAttributeValue(instance.TableAttributes, transformationDef.TableAttributes, AttributeCallText);
        if (string.IsNullOrWhiteSpace(callText))
            return false;

        // Parsing is the last gate, so call text that won't parse as a function call leaves the
        // instance to other configurators.
        return CanParseCallText(callText);
    }

    public Transformation CreateAndConfigure(
        InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext)
    {
        var transformation = new InfPcDisconnectedStoredProcedure();
        // Defaults are set before the lookup, so a failed lookup still returns a transformation,
        // just with no call text, type or mapping.
        SetupDefaultProperties(instance, transformation, projectionContext);

        var powrmartLookupService = powrmartLookupServiceFactory.Create(projectionContext);
        if (powrmartLookupService.TryGetTransformationDefinition(instance, out var transformationDef, out var name))
        {
            transformation.DeclarationName = name;
            ConfigureProperties(transformation, instance, transformationDef, projectionContext);
        }

        return transformation;
    }

    private void ConfigureProperties(
        InfPcDisconnectedStoredProcedure transformation,
        InfPcInstanceElement instance,
        InfPcTransformation transformationDef,
        InformaticaProjectionContext projectionContext)
    {
        // Missing attributes become empty strings, so later code can read these properties without
        // null checks.
        transformation.CallText = InformaticaProjectionHelper.GetEffectiveAttributeValue(instance.TableAttributes, transformationDef.TableAttributes, AttributeCallText) ?? string.Empty;
        transformation.StoredProcedureType = InformaticaProjectionHelper.GetEffectiveAttributeValue(instance.TableAttributes, transformationDef.TableAttributes, AttributeStoredProcedureType)?.Trim() ?? string.Empty;
        transformation.ConnectionInformation = InformaticaProjectionHelper.GetEffectiveAttributeValue(instance.TableAttributes, transformationDef.TableAttributes, "Connection Information") ?? string.Empty;

        var executionOrderStr = InformaticaProjectionHelper.GetEffectiveAttributeValue(instance.TableAttributes, transformationDef.TableAttributes, AttributeExecutionOrder);
        // A missing or non-numeric Execution Order becomes 0: "2" gives 2, while "first" or null
        // gives 0.
        transformation.ExecutionOrder = int.TryParse(executionOrderStr, out var executionOrder) ? executionOrder : 0;

        // Uses the raw Connection Information text set just above, so this line must stay after
        // that assignment.
        transformation.ConnectionMapping = InformaticaProjectionHelper.GetStoredProcedureConnectionMapping(
            connectionMappings,
            projectionContext,
            instance.Name.Value?.AsString(),
            transformation.ConnectionInformation);
    }

    /// <summary>
    /// Checks whether the call text parses as a SQL function call. Whatever ExecPrefixRegex matches
    /// is stripped, and "()" is appended when no parenthesis is present, so "my_proc" is parsed as
    /// "my_proc()" while "my_proc(1, 2)" is kept. Any exception during parsing makes the result
    /// false, so malformed text just makes the instance not applicable.
    /// </summary>
    private static bool CanParseCallText(string callText)
    {
        try
        {
            var normalized = callText.Trim();
            var exprChecker = Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.InfPcStoredProcedureNameUtils.ExecPrefixRegex.Replace(normalized, string.Empty).Trim();
            var procedureExpr = exprChecker.Contains('(') ? exprChecker : exprChecker + "()";
            var parser = new SqlParser();
            return parser.ParseExpr(procedureExpr) is SqlFunctionExpr;
        }
        catch
        {
            return false;
        }
    }
}
