/*
 * Builds lookup models from Informatica PowerCenter lookup instances. CreateAndConfigureBase
 * resolves the instance's transformation definition through a service made by the injected
 * factory, copies its table attributes onto the model, splits its ports into column lists and
 * parses its lookup condition into simple comparisons. It then reads session-level table and SQL
 * overrides and registers an issue when an override table still holds an unset variable. Derived
 * configurators get match helpers that pick lookup instances by whether any connector feeds them.
 * ConfigureDynamicLookupCache adds dynamic-cache port data to a connected lookup whose columns are
 * already set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using InfPcSessionSidecarExtensions = Snowflake.SnowConvert.EtlToDbt.Models.InfPcSessionSidecarExtensions;
using InfPcFolder = Snowflake.SnowConvert.InfPc.AST.InfPcFolder;
using InfPcInstanceElement = Snowflake.SnowConvert.InfPc.AST.InfPcInstanceElement;
using InfPcTransformation = Snowflake.SnowConvert.InfPc.AST.InfPcTransformation;
using InfPcTransformField = Snowflake.SnowConvert.InfPc.AST.InfPcTransformField;
using InfExprAnd = Snowflake.SnowConvert.InfExpr.AST.InfExprAnd;
using InfExprDifferent = Snowflake.SnowConvert.InfExpr.AST.InfExprDifferent;
using InfExprEqualsThan = Snowflake.SnowConvert.InfExpr.AST.InfExprEqualsThan;
using InfExprExpression = Snowflake.SnowConvert.InfExpr.AST.InfExprExpression;
using InfExprGreaterEqualThan = Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterEqualThan;
using InfExprGreaterThan = Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan;
using InfExprIdAccess = Snowflake.SnowConvert.InfExpr.AST.InfExprIdAccess;
using InfExprLessEqualThan = Snowflake.SnowConvert.InfExpr.AST.InfExprLessEqualThan;
using InfExprLessThan = Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan;
using InfExprNotEqualToThan = Snowflake.SnowConvert.InfExpr.AST.InfExprNotEqualToThan;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

public abstract class LookupConfigurator : BaseInformaticaPowerCenterConfigurator
{
    /// <summary>
    /// Attribute names and values read from the TableAttributes of a definition or an instance; the
    /// internal ones are shared with other code in the assembly.
    /// </summary>
    internal const string LookupTableNameAttribute = "Lookup table name";
    internal const string SqlOverrideAttribute = "Lookup Sql Override";
    internal const string SourceTypeAttribute = "Source Type";
    internal const string LookupSourceFilterAttribute = "Lookup Source Filter";
    internal const string FlatFileSourceTypeValue = "Flat File";
    internal const string SourceQualifierSourceTypeValue = "Source Qualifier";
    internal const string DatabaseSourceTypeValue = "Database";
    private const string DynamicLookupCacheAttribute = "Dynamic Lookup Cache";
    private const string CaseSensitiveStringComparisonAttribute = "Case Sensitive String Comparison";
    private const string NoValue = "NO";
    private const string YesValue = "YES";
    /// <summary>
    /// A fresh lookup service is created from this factory with the current context on every call,
    /// and no service is kept between calls.
    /// </summary>
    private protected readonly IPowrmartLookupServiceFactory cdc;

    protected LookupConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
    {
        cdc = powrmartLookupServiceFactory;
    }

    /// <summary>
    /// Order matters: the default properties come first, and the definition must resolve before any
    /// attribute is read, or the method throws naming the instance and pipeline container.
    /// </summary>
    protected T CreateAndConfigureBase<T>(InfPcInstanceElement source, InformaticaProjectionContext context) where T : InfPcLookup, new()
    {
        var transformation = new T();
        SetupDefaultProperties(source, transformation, context);

        var lookupService = cdc.Create(context);
        if (!lookupService.TryGetTransformationDefinition(source, out var transformationDef, out var declarationName))
            throw new InvalidOperationException(
                $"Transformation definition not found for instance {source.Name.Value.AsString()} in pipeline container {context.PipelineContainer.GetName()}");

        transformation.DeclarationName = declarationName;
        var declaringOrigin = lookupService.GetDeclaringOrigin(source);
        transformation.DeclaringFolderName = declaringOrigin?.FolderName;
        // Falls back to the definition's own name when the service reports no declaring origin.
        transformation.DeclaringDefinitionName = declaringOrigin?.TransformationName ?? transformationDef.Name.Value.AsString();
        SetColumns(transformationDef, transformation);
        SetConditions(transformationDef, transformation);

        // The definition-level Filter is stored as read, while the instance-level filter below is
        // normalized so that blank or whitespace becomes null.
        transformation.SqlOverride = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, SqlOverrideAttribute);
        transformation.Filter = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, LookupSourceFilterAttribute);
        var instanceFilter = InformaticaProjectionHelper.GetAttributeValue(source.TableAttributes, LookupSourceFilterAttribute);
        transformation.InstanceSourceFilter = string.IsNullOrWhiteSpace(instanceFilter) ? null : instanceFilter;
        transformation.Source = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, LookupTableNameAttribute);
        transformation.SourceType = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, SourceTypeAttribute);
        // The connection name comes from the instance's DbdName, not from the definition.
        transformation.ConnectionName = source.DbdName.Value?.Value.AsString();

        // A flat-file lookup with no lookup table name uses the instance name as its Source, and
        // throws if that name is null; Source Type is matched ignoring case.
        if (string.IsNullOrWhiteSpace(transformation.Source)
            && string.Equals(transformation.SourceType, FlatFileSourceTypeValue, StringComparison.OrdinalIgnoreCase))
        {
            transformation.Source = source.Name.Value.AsString()
                ?? throw new InvalidOperationException($"Flat-file lookup instance has no NAME in pipeline container {context.PipelineContainer.GetName()}");
        }

        // The cache flag is true only for the value Yes in any letter case; any other value leaves
        // caching off.
        transformation.HasCacheEnabled = string.Equals(
            InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, "Lookup caching enabled"),
            "Yes", StringComparison.InvariantCultureIgnoreCase);
        // An unmapped multiple-match policy value throws instead of defaulting.
        transformation.PolicyMultipleMatch = GetSupportedLookupPolicy(transformationDef)
                                             ?? throw new InvalidOperationException("Unknown lookup policy multiple match.");
        // The flag is inverted: it becomes true only when case-sensitive comparison is set to NO
        // in any case, so any other value keeps comparisons case-sensitive.
        transformation.CaseInsensitiveStringComparison = string.Equals(
            InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, CaseSensitiveStringComparisonAttribute),
            NoValue, StringComparison.OrdinalIgnoreCase);

        // Runs last because it reads the instance name and context, and it fills the session
        // sidecar on the finished model.
        ConfigureSessionLookupOverrides(source, transformation, context);

        return transformation;
    }

    /// <summary>
    /// Leaves the session data untouched when the instance name or pipeline container name is empty
    /// after trimming, since overrides are looked up by those names.
    /// </summary>
    private static void ConfigureSessionLookupOverrides(
        InfPcInstanceElement instance,
        InfPcLookup transformation,
        InformaticaProjectionContext context
    )
    {
        var lookupName = instance.Name.Value.AsString()?.Trim();
        var pipelineName = context.PipelineContainer.GetName()?.Trim();
        if (string.IsNullOrEmpty(lookupName) || string.IsNullOrEmpty(pipelineName))
        {
            return;
        }

        var folderName = context.Folder.Name?.SanitizeElementName() ?? string.Empty;
        // Materialized once because the same driving sessions feed both the edge enumeration and
        // the override resolution.
        var drivingSessions = context.GetDrivingSessions(pipelineName).ToList();

        // Emit recorded session → transformation edges for the Lookup node
        transformation.InfPcSession().SessionOverrideEdges.AddRange(
            InfPcSessionOverrideLineage.EnumerateLookupOverrideEdges(drivingSessions, folderName, lookupName));

        // Single resolution for both table and SQL override
        var (effectiveTable, effectiveSql) = InfPcSessionOverrideLineage.ResolveLookupSessionOverride(drivingSessions, lookupName);
        transformation.InfPcSession().SessionOverrideTable = effectiveTable;
        transformation.InfPcSession().SessionSqlOverride = effectiveSql;

        // Must follow the table resolution and edge emission, since the check reads
        // SessionOverrideTable and looks up the emitted edges.
        ReportUnresolvedTableOverrideVariable(transformation, context);
    }

    /// <summary>
    /// Emits EWI 818 on the Lookup node when a resolved session table override
    /// still contains a <c>$$name</c> or <c>$name</c> token that the workflow
    /// parameter file did not provide a value for.
    /// </summary>
    private static void ReportUnresolvedTableOverrideVariable(
        InfPcLookup transformation,
        InformaticaProjectionContext context
    )
    {
        // Nothing to check without a resolved override table or without a mapping to build
        // parameter defaults from.
        if (string.IsNullOrWhiteSpace(transformation.InfPcSession().SessionOverrideTable) || context.Mapping == null)
        {
            return;
        }

        // Defaults are built from the mapping with the current folder as the only folder searched.
        var parameterDefaults = InfPcEmbeddedSqlEnumerator.BuildMappingVariableDefaults(
            context.Mapping, context.Folder, new[] { context.Folder });

        if (!InfPcLookupOverrideIssueDetector.TryFindUnresolvedVariable(
                transformation.InfPcSession().SessionOverrideTable, parameterDefaults, out var variableName))
        {
            return;
        }

        // Use the emitted edge CallerLineageId so Lineage can attach the IssueNode
        var sessionEdge = transformation.InfPcSession().SessionOverrideEdges
            .Find(edge => string.Equals(edge.Label, "SessionLookupTableOverrideRead", StringComparison.OrdinalIgnoreCase));
        // The issue is attached to the session table-override edge's caller id; when that id is
        // empty the lookup's own name is used.
        var callerId = string.IsNullOrEmpty(sessionEdge.CallerLineageId) ? transformation.Name : sessionEdge.CallerLineageId;

        context.EwiService.RegisterConversionLevelIssue(EtlIssues.LookupTableOverrideUnresolvedVariable, callerId, transformation.Name, variableName!);
    }

    // Written from its two callers (in no file): a "Lookup Procedure" instance whose definition resolves,
    // connected when a connector feeds it.
    private bool TryMatchLookup(InfPcInstanceElement pipelineElement, InformaticaProjectionContext context, bool connected, out InfPcTransformation lookup)
    {
        // The out value is reset first so a non-lookup type returns false with null; after a type
        // match it holds whatever definition the service returned, even when the connector check
        // fails.
        lookup = null;
        if (!"Lookup Procedure".Equals(pipelineElement.TransformationType.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase))
            return false;
        var lookupService = cdc.Create(context);
        // The second test compares the presence of any connector with the requested mode, e.g.
        // connected=false matches only instances with zero incoming connectors.
        return lookupService.TryGetTransformationDefinition(pipelineElement, out lookup, out _)
            && lookupService.GetConnectorsToInstance(pipelineElement).Any() == connected;
    }

    protected bool TryMatchConnectedLookup(InfPcInstanceElement pipelineElement, InformaticaProjectionContext context, out InfPcTransformation lookup) =>
        TryMatchLookup(pipelineElement, context, true, out lookup);

    protected bool TryMatchUnconnectedLookup(InfPcInstanceElement pipelineElement, InformaticaProjectionContext context, out InfPcTransformation lookup) =>
        TryMatchLookup(pipelineElement, context, false, out lookup);

    /// <summary>
    /// Maps the exact attribute strings to policy values; matching is case-sensitive, and any other
    /// or absent value yields null, which CreateAndConfigureBase turns into an exception.
    /// </summary>
    protected static InfPcLookupPolicyMultipleMatchType? GetSupportedLookupPolicy(InfPcTransformation transformationDef)
    {
        return InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, "Lookup policy on multiple match") switch
        {
            "Use Any Value" => InfPcLookupPolicyMultipleMatchType.Any,
            "Use First Value" => InfPcLookupPolicyMultipleMatchType.First,
            "Use Last Value" => InfPcLookupPolicyMultipleMatchType.Last,
            "Report Error" => InfPcLookupPolicyMultipleMatchType.ReportError,
            "Use All Values" => InfPcLookupPolicyMultipleMatchType.All,
            _ => null
        };
    }

    /// <summary>
    /// Returns without changes unless the definition has a port of the dynamic lookup output type
    /// and the Dynamic Lookup Cache attribute is YES in any case; only the first such port becomes
    /// NewLookupRowPort.
    /// </summary>
    protected static void ConfigureDynamicLookupCache(
        InfPcConnectedLookup transformation,
        InfPcTransformation transformationDef
    )
    {
        var newLookupRowField = transformationDef.TransformFields.FirstOrDefault(
            field => string.Equals(field.PortType.Value.AsString(), DynLookupOutputPortType, StringComparison.OrdinalIgnoreCase));

        if (newLookupRowField is null)
        {
            return;
        }

        if (!string.Equals(
            InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, DynamicLookupCacheAttribute),
            YesValue,
            StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        transformation.NewLookupRowPort = newLookupRowField.Name.Value.AsString();

        // Input port names are collected ignoring case so an output port's RefField can be matched
        // to one no matter how its case differs.
        var inputFieldNames = transformationDef.TransformFields
            .Where(IsInputField)
            .Select(field => field.Name.Value.AsString())
            .Where(name => !string.IsNullOrEmpty(name))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        foreach (var field in transformationDef.TransformFields)
        {
            // Only lookup output ports become dynamic ports, and ports with an empty name are
            // skipped.
            if (!string.Equals(field.PortType.Value.AsString(), LookupOutputPortType, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var outputPort = field.Name.Value.AsString();
            if (string.IsNullOrEmpty(outputPort))
            {
                continue;
            }

            var refField = field.RefField.HasValue ? field.RefField.Value.Value.AsString() : null;
            // The associated input port is kept only when RefField names an existing input port;
            // e.g. RefField IN_ID with an input port in_id matches, while an unknown name gives
            // null.
            var associatedInputPort = refField is not null && inputFieldNames.Contains(refField) ? refField : null;
            // IgnoreInCompare is true only when the field carries the value YES in any case; a
            // missing value gives false.
            var ignoreInCompare = string.Equals(
                field.IgnoreInCompare.HasValue ? field.IgnoreInCompare.Value.Value.AsString() : null,
                YesValue,
                StringComparison.OrdinalIgnoreCase);

            transformation.DynamicPorts.Add(new DynamicLookupPort
            {
                OutputPort = outputPort,
                AssociatedInputPort = associatedInputPort,
                IgnoreInCompare = ignoreInCompare
            });
        }

        // The dynamic lookup row port should not exist as a column.
        transformation.LookupColumns.RemoveAll(column =>
            string.Equals(column.Name, transformation.NewLookupRowPort, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Every field goes into Columns in definition order, and may also land in several of the other
    /// lists, because each marker is tested on its own against the upper-cased port type.
    /// </summary>
    private static void SetColumns(InfPcTransformation transformationDef, InfPcLookup transformation)
    {
        var columns = new List<Column>();
        var inputs = new List<Column>();
        var outputs = new List<Column>();
        var lookups = new List<Column>();

        foreach (var infPcTransformField in transformationDef.TransformFields)
        {
            var column = InformaticaProjectionHelper.CreateColumn(infPcTransformField);
            columns.Add(column);
            // Upper-casing lets the substring checks below match port types written in any case.
            var portType = infPcTransformField.PortType.Value.AsString().ToUpperInvariant();

            if (portType.Contains(InputPortType))
            {
                inputs.Add(column);
            }

            if (portType.Contains("LOOKUP"))
            {
                lookups.Add(column);
            }

            if (portType.Contains(OutputPortType))
            {
                outputs.Add(column);
            }
        }

        // The lists are replaced outright, so calling this again rebuilds them rather than
        // appending.
        transformation.Columns = columns;
        transformation.InputColumns = inputs;
        transformation.OutputColumns = outputs;
        transformation.LookupColumns = lookups;
    }

    /// <summary>
    /// Conditions are appended to the model's existing Conditions list, and the unsupported flag is
    /// set afterwards from the whole parse.
    /// </summary>
    private static void SetConditions(InfPcTransformation transformationDef, InfPcLookup transformation)
    {
        var parser = new InfExpr.Parser.InfExprParser();
        var expression = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, "Lookup condition");
        var parsedExpr = parser.ParseExpr(expression);
        var hasUnsupported = false;
        ParseConditions(transformation.Conditions, parsedExpr, ref hasUnsupported);
        transformation.HasUnsupportedConditions = hasUnsupported;
    }

    /// <summary>
    /// Walks AND nodes on both sides and records only comparisons whose two sides are plain
    /// identifiers; anything else, such as OR, a literal or a function call, sets hasUnsupported
    /// but does not stop the walk. E.g. ID = IN_ID AND AMT &gt; 5 yields one condition ID = IN_ID
    /// and sets the flag.
    /// </summary>
    private static void ParseConditions(List<Condition> conditions, InfExprExpression parsedExpr, ref bool hasUnsupported)
    {
        switch (parsedExpr)
        {
            case InfExprAnd infExprAnd:
                ParseConditions(conditions, infExprAnd.Left, ref hasUnsupported);
                ParseConditions(conditions, infExprAnd.Right, ref hasUnsupported);
                break;
            case InfExprEqualsThan { Left: InfExprIdAccess equalLeft, Right: InfExprIdAccess equalRight }:
                conditions.Add(new Condition { Left = equalLeft.Id.Text, Right = equalRight.Id.Text, Operator = "=" });
                break;
            case InfExprGreaterThan { Left: InfExprIdAccess greaterLeft, Right: InfExprIdAccess greaterRight }:
                conditions.Add(new Condition { Left = greaterLeft.Id.Text, Right = greaterRight.Id.Text, Operator = ">" });
                break;
            case InfExprGreaterEqualThan { Left: InfExprIdAccess greaterEqualLeft, Right: InfExprIdAccess greaterEqualRight }:
                conditions.Add(new Condition { Left = greaterEqualLeft.Id.Text, Right = greaterEqualRight.Id.Text, Operator = ">=" });
                break;
            case InfExprLessThan { Left: InfExprIdAccess lessLeft, Right: InfExprIdAccess lessRight }:
                conditions.Add(new Condition { Left = lessLeft.Id.Text, Right = lessRight.Id.Text, Operator = "<" });
                break;
            case InfExprLessEqualThan { Left: InfExprIdAccess lessEqualLeft, Right: InfExprIdAccess lessEqualRight }:
                conditions.Add(new Condition { Left = lessEqualLeft.Id.Text, Right = lessEqualRight.Id.Text, Operator = "<=" });
                break;
            // The != operator keeps its form, while the two other not-equal node types below are
            // both written as <>.
            case InfExprNotEqualToThan { Left: InfExprIdAccess neqLeft, Right: InfExprIdAccess neqRight }:
                conditions.Add(new Condition { Left = neqLeft.Id.Text, Right = neqRight.Id.Text, Operator = "!=" });
                break;
            case InfExprDifferent { Left: InfExprIdAccess diffLeft, Right: InfExprIdAccess diffRight }:
                conditions.Add(new Condition { Left = diffLeft.Id.Text, Right = diffRight.Id.Text, Operator = "<>" });
                break;
            case InfExpr.AST.InfExprCaretNotEqualToThan { Left: InfExprIdAccess cneqLeft, Right: InfExprIdAccess cneqRight }:
                conditions.Add(new Condition { Left = cneqLeft.Id.Text, Right = cneqRight.Id.Text, Operator = "<>" });
                break;
            default:
                hasUnsupported = true;
                break;
        }
    }
}
