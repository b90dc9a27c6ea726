/*
 * Builds an SsisSourceTransformation for OLE DB, Oracle and ADO.NET source components.
 * CreateAndConfigure collects variable references first. Only when the component has properties
 * does it then parse the access mode and the SQL command expression, pick the variable reference
 * that matches the access mode, and extract parameter bindings. It then records the first
 * connection's manager id, resolves the database and processes the output columns. When the SQL
 * command comes from a variable, that variable's SQL text is rewritten through the SQL processor,
 * its issues are registered under the variables container, and the result is cached by variable id
 * in the projection context.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Class that configures a Source component from SSIS.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisSourceTransformationConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    /// <summary>
    /// Prefix for the container context under which issues from transformed variable SQL are
    /// registered, giving for example "[Variables].X" where X is the variable's constant reference.
    /// </summary>
    private const string VariablesComponentPrefix = "[Variables]";

    private readonly IEtlVariableReferenceExtractionService variableReferenceService;
    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly ILogger logger;
    private readonly ISsisConnectionDatabaseResolver connectionDatabaseResolver;

    [ImportingConstructor]
    public SsisSourceTransformationConfigurator(
        [Import("SsisToDbt")] IEtlVariableReferenceExtractionService variableReferenceService,
        IEtlSqlProcessor sqlProcessor,
        ISsisConnectionDatabaseResolver connectionDatabaseResolver,
        ILogger logger)
    {
        this.variableReferenceService = variableReferenceService;
        this.sqlProcessor = sqlProcessor;
        this.logger = logger;
        this.connectionDatabaseResolver = connectionDatabaseResolver;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public static bool IsSourceComponent(DtsxComponent component)
    {

        // OLE DB and Oracle sources are matched by exact class id string, while ADO.NET sources
        // are detected through the IsAdoNetSource extension.
        if (component.ComponentClassID.Value.AsString() == "Microsoft.OLEDBSource" ||
            component.ComponentClassID.Value.AsString() == "Microsoft.SSISOracleSrc"
            || component.IsAdoNetSource())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks whether is applicable to current Component
    /// </summary>
    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        return IsSourceComponent(pipelineElement);
    }

    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        // Create the transformation and then call the configure.
        var transformation = new SsisSourceTransformation();

        // Runs before the property block because the variable and parameter resolution steps
        // inside it read transformation.VariableReferences.
        CollectVariableReferences(source, transformation, context, variableReferenceService);

        SetupDefaultProperties(source, transformation);
        // A component with no properties skips access mode parsing, SQL expression parsing and
        // variable resolution, so those members keep their defaults.
        if (source.Properties.Any())
        {
            // Parse access mode and table access settings
            SsisAccessModeHandler.SetupSourceComponentTableAccess(source, transformation);

            // Resolve any {expression} template references of the SQL command.
            transformation.SqlCommandExpression = SsisSqlCommandExpressionParser.TryParse(
                source,
                context.PropertyExpressions,
                context.AllDefinitions);

            // Runs after table access setup because it branches on transformation.AccessMode.
            ResolveVariableReferences(transformation, context);
            ResolveParameterBindings(transformation);
        }

        if (source.Connections.Any())
        {
            // Only the first connection is used, and any further connections are ignored.
            var connection = source.Connections.First();
            transformation.ConnectionManagerId = connection.ConnectionManagerID.Value?.Value.AsString();
        }

        // Resolve the source's database context.
        transformation.DatabaseName = connectionDatabaseResolver.Resolve(source, context);

        ProcessOutputColumns(source, transformation, context, true, true);

        return transformation;
    }

    /// <summary>
    /// Resolves variable references for SSIS source transformations.
    /// Sets specialized properties for SqlCommand and TableName variables.
    /// Also transforms SQL in variable values if present.
    /// </summary>
    private void ResolveVariableReferences(
        SsisSourceTransformation transformation,
        SsisProjectionContext context)
    {
        // For SqlCommand access mode (3), set SqlCommandVariableReference
        if (transformation.AccessMode == "3")
        {
            // The first reference with this context wins; if there is none, the property stays
            // null and no SQL transform happens.
            transformation.SqlCommandVariableReference = transformation.VariableReferences
                .FirstOrDefault(v => v.ReferenceContext == "SqlCommandVariable");

            if (transformation.SqlCommandVariableReference?.ReferencedVariable != null)
            {
                var variable = transformation.SqlCommandVariableReference.ReferencedVariable;

                // Transform SQL in variable value if it appears to be SQL
                TransformVariableSqlIfNeeded(variable, context);
            }
        }
        // For OpenRowset access mode (1), set TableNameVariableReference
        else if (transformation.AccessMode == "1")
        {
            // Only access modes "1" and "3" get a specialized reference, so other modes leave both
            // properties unset.
            transformation.TableNameVariableReference = transformation.VariableReferences
                .FirstOrDefault(v => v.ReferenceContext == "OpenRowsetVariable");
        }
    }

    /// <summary>
    /// Extracts EtlParameterBindingReference entries from VariableReferences for pushdown processing.
    /// </summary>
    private void ResolveParameterBindings(SsisSourceTransformation transformation)
    {
        var parameterBindings = transformation.VariableReferences
            .OfType<Variables.EtlParameterBindingReference>()
            .ToList();

        // ParameterBindings is assigned only when at least one binding exists, so with none it
        // keeps its previous value.
        if (parameterBindings.Count > 0)
        {
            transformation.ParameterBindings = parameterBindings;
        }
    }

    /// <summary>
    /// Transforms SQL in a variable's value if the variable contains SQL.
    /// Used for SSIS SqlCommandVariable to apply type casting and issue tracking.
    /// </summary>
    private void TransformVariableSqlIfNeeded(EtlVariableDefinition variable, SsisProjectionContext context)
    {
        // Non-string values and blank or whitespace-only strings are left untouched.
        var varValue = variable.Value as string;
        if (varValue is null || string.IsNullOrWhiteSpace(varValue))
            return;

        // Check cache first
        if (context.TransformedSqlCache.TryGetValue(variable.Id, out var cachedResult))
        {
            variable.Value = cachedResult;
            return;
        }

        try
        {
            // The name argument is built from the variable name, for example "Variable_Query.sql"
            // for a variable named Query.
            var (ast, issues) = sqlProcessor.TransformOutputOnlySqlQuery(varValue, $"Variable_{variable.Name}.sql");

            var containerContext = $"{VariablesComponentPrefix}.{variable.ConstantReference}";
            foreach (var (issueCode, parameters) in issues)
            {
                context.EtlAssessmentBuilderForPipelineContainer.RegisterEwi(containerContext, issueCode, parameters);
            }

            // The pretty-printed and trimmed SQL both replaces the variable's value and is stored
            // in the cache for later calls.
            var transformedSql = CommonUtils.PrettyPrint(ast.Root, null).Trim();
            context.TransformedSqlCache[variable.Id] = transformedSql;
            variable.Value = transformedSql;

            logger.LogDebug("Transformed SQL variable '{VariableName}' from data flow", variable.Name);
        }
        catch (Exception e)
        {
            // On failure the variable keeps its original SQL and nothing is cached, so a later
            // call for the same variable tries the transform again.
            logger.LogError(e, "Failed to transform SQL in variable '{VariableName}'", variable.Name);
        }
    }
}
