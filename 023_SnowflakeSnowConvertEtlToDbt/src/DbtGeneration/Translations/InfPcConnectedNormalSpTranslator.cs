/*
 * Turns a connected normal stored-procedure transformation into one dbt model: a WITH query whose
 * first CTE reads the transformation's input and whose second CTE, sp_result, keeps all source
 * columns and adds one column per output-parameter or return-value port. Each added column calls
 * the procedure on the row's argument columns, reads one field from the result with
 * semi-structured access and casts it. Before any SQL is built, the procedure name and the call
 * text go through the SQL processor for lineage, and failures there are only logged. After the
 * query is built, issues, call lineage, an object dependency and assessment info are registered,
 * and the query is returned as a single intermediate result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates PowerCenter 'Connected Normal' SP transformations to WITH CTE + explicit-select dbt model.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcConnectedNormalSpTranslator : BaseGenericTransformationTranslator<InfPcConnectedNormalSpTransformation>
{
    /// <summary>
    /// Used both as the name of the second CTE and as the FROM target of the final SELECT, so the
    /// two always agree.
    /// </summary>
    private const string SpResultCte = "sp_result";
    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly IMigrationDataService migrationData;
    private readonly IDependencyGraph dependencyGraph;
    private readonly ILogger logger;

    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Connections the Integration Service resolves itself; they are matched case-insensitively, so
    /// "$target" is also treated as built in.
    /// </summary>
    private static readonly HashSet<string> BuiltInConnections = new(StringComparer.OrdinalIgnoreCase)
    {
        "$Target", "$Source", "$DBConnectionName"
    };

    /// <summary>
    /// Only the SQL processor is required; the other imports fall back to null, and a missing
    /// logger just means warnings are dropped.
    /// </summary>
    [ImportingConstructor]
    public InfPcConnectedNormalSpTranslator(
        IEtlSqlProcessor sqlProcessor,
        [Import(AllowDefault = true)] IObjectReferenceCalculator referenceCalculator = null,
        [Import(AllowDefault = true)] IMigrationDataService migrationData = null,
        [Import(AllowDefault = true)] IDependencyGraph dependencyGraph = null,
        [Import(AllowDefault = true)] ILogger logger = null)
    {
        this.sqlProcessor = sqlProcessor;
        this.referenceCalculator = referenceCalculator;
        this.migrationData = migrationData;
        this.dependencyGraph = dependencyGraph;
        this.logger = logger;
    }

    /// <inheritdoc />
    protected override ITranslationResult[] Translate(InfPcConnectedNormalSpTransformation transformation, IEtlIrToDbtContext ctx)
    {
        // Both lineage steps run before the model is built and catch their own exceptions, so a
        // parse failure there never stops translation.
        RegisterStructuralCallLineage(transformation, ctx);
        RegisterCallTextLineage(transformation, ctx);
        return TranslateConnectedNormal(transformation, ctx);
    }

    private void RegisterStructuralCallLineage(InfPcConnectedNormalSpTransformation transformation, IEtlIrToDbtContext ctx)
    {
        if (string.IsNullOrWhiteSpace(transformation.StoredProcedureName)) return;
        try
        {
            // Wraps the bare procedure name in an EXEC statement so the processor parses it as a
            // call under the transformation's lineage id; its return value is not used.
            sqlProcessor.TransformSqlQuery($"EXEC {transformation.StoredProcedureName}",
                ctx.CurrentFileName, null, ctx.GetLineageIdForTransformation(transformation));
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Lineage capture for connected Stored Procedure {SpName} (structural binding) failed; continuing translation.", transformation.Name);
        }
    }

    private void RegisterCallTextLineage(InfPcConnectedNormalSpTransformation transformation, IEtlIrToDbtContext ctx)
    {
        if (string.IsNullOrWhiteSpace(transformation.CallText)) return;
        try
        {
            // Variable tokens in the call text are replaced before parsing, and the mapping built
            // from them is handed to the processor with the rewritten text.
            var (jinjaCallText, varTokens) = SqlPlaceholderUtils.SubstituteVariableTokens(transformation.CallText);
            var placeholderMapping = SqlPlaceholderUtils.BuildPlaceholderMapping(varTokens);
            sqlProcessor.TransformSqlQuery(jinjaCallText, ctx.CurrentFileName, null,
                ctx.GetLineageIdForTransformation(transformation), placeholderMapping);
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Lineage capture for connected Stored Procedure {SpName} (Call Text) failed; continuing translation.", transformation.Name);
        }
    }

    private ITranslationResult[] TranslateConnectedNormal(InfPcConnectedNormalSpTransformation transformation, IEtlIrToDbtContext ctx)
    {
        var sourceDataCte = CreateCteFromInput(transformation, ctx);
        var spName = ResolveSpName(transformation);
        // Input ports come before input-output ports, and this order becomes the argument order of
        // every generated procedure call.
        var callArgPorts = new List<Column>();
        callArgPorts.AddRange(transformation.InputParameterPorts);
        callArgPorts.AddRange(transformation.InputOutputParameterPorts);
        // Output-parameter ports come first, then the return-value port if present; each yields
        // exactly one extra column in sp_result.
        var outputExtractionPorts = new List<Column>();
        outputExtractionPorts.AddRange(transformation.OutputParameterPorts);
        if (transformation.ReturnValuePort != null) outputExtractionPorts.Add(transformation.ReturnValuePort);
        var spResultCte = BuildSpResultCte(callArgPorts, outputExtractionPorts, spName);
        var selectColumns = new SqlExpr[] { Sql.SingleNameExpr("*") };
        var fromTable = Sql.TableOrQueryFactor(Sql.SimpleName(SpResultCte), null);
        var fromClause = Sql.FromClause(true, new SqlTableOrQueryFactor[] { fromTable });
        var selectBody = Sql.SelectBody(null, selectColumns, new SqlSelectBodyClause[] { fromClause });
        var select = Sql.Select(selectBody, null, null, null);
        // The source CTE must precede sp_result, because sp_result selects from it by
        // SourceDataName.
        var withCte = Sql.WithCte(select, null, new SqlWithElement[] { sourceDataCte, spResultCte });
        // ReportIssues returns the tree with the issue attached, so the result has to be
        // reassigned.
        withCte = ReportIssues(transformation, ctx, withCte);
        var (schema, proc, qualifiedName, db) = InfPcStoredProcedureNameUtils.ExtractProcedureNameParts(spName);
        var ewiLineageId = ctx.GetLineageIdForTransformation(transformation);
        InfPcStoredProcedureNameUtils.RegisterCallLineage(referenceCalculator, migrationData, logger,
            ewiLineageId, ctx.CurrentFileName, db, schema, proc, qualifiedName, transformation.Name);
        InfPcStoredProcedureNameUtils.RegisterObjectDependency(dependencyGraph, logger,
            ewiLineageId, proc, transformation.Name);
        RegisterAdditionalInfo(transformation, ctx, spName);
        var modelName = ctx.GetModelName(transformation);
        var metadata = new DbtArtifactMetadata(null, null, null, null, null, null, null, null, null, null, null, null, false, null, null, null, true);
        return new ITranslationResult[] { new IntermediateQueryForDbt(withCte, modelName, transformation, metadata) };
    }

    private void RegisterAdditionalInfo(InfPcConnectedNormalSpTransformation transformation, IEtlIrToDbtContext ctx, string spName)
    {
        try
        {
            var reportsService = ctx.AssessmentReportsServiceForContainer;
            InfPcStoredProcedureNameUtils.RegisterCommonAdditionalInfo(
                transformation.Id, spName,
                transformation.StoredProcedureType, transformation.ConnectionInformation,
                reportsService, logger, transformation.Name);
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Additional info registration failed for connected SP {SpName}; continuing.", transformation.Name);
        }
    }

    /// <summary>
    /// Builds "SELECT source.*, CAST(proc(args):field AS type) AS field, ... FROM source". For
    /// example, input a and outputs x and y produce two output columns, each with its own call
    /// proc(source.a). With no output ports, sp_result is just a copy of the source rows.
    /// </summary>
    private static SqlCommonTableExpression BuildSpResultCte(
        List<Column> callArgPorts,
        List<Column> outputExtractionPorts,
        string spName)
    {
        var spResultColumns = new List<SqlExpr>();
        spResultColumns.Add(Sql.QualifiedNameExpr(Sql.SingleNameExpr(SourceDataName), Sql.SingleNameExpr("*")));
        foreach (var outputColumn in outputExtractionPorts)
        {
            // The port's data type is first mapped to a Snowflake type name, which
            // BuildVariantAccessExpression then turns into a type alias for the cast.
            var snowflakeType = InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(outputColumn.DataType);
            var variantAccessExpr = BuildVariantAccessExpression(callArgPorts, spName, outputColumn.Name, snowflakeType);
            spResultColumns.Add(Sql.ExprAlias(variantAccessExpr, Sql.AsClause(Sql.SimpleName(outputColumn.Name), true)));
        }
        var fromTable = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName), null);
        var fromClause = Sql.FromClause(true, new SqlTableOrQueryFactor[] { fromTable });
        var selectBody = Sql.SelectBody(
            null,
            spResultColumns.ToArray(),
            new SqlSelectBodyClause[] { fromClause });
        var select = Sql.Select(selectBody, null, null, null);
        return Sql.CommonTableExpression(
            Sql.SimpleName(SpResultCte),
            select,
            null,
            null,
            true);
    }

    private static SqlExpr BuildVariantAccessExpression(
        List<Column> callArgPorts,
        string spName,
        string fieldName,
        string snowflakeType)
    {
        var spCallExpr = BuildSpCallExpression(spName, callArgPorts);
        var semiStructuredExpr = Sf.SemiStructuredAccessExpression(spCallExpr, Sql.SimpleName(fieldName));
        var castType = Sql.SimpleDataType(Sql.TypeAliasKeyword(InfPcStoredProcedureTranslationPlanning.MapToTypeAlias(snowflakeType)));
        return Sql.ExplicitCast(semiStructuredExpr, castType);
    }

    private static SqlFunctionExpr BuildSpCallExpression(string spName, List<Column> callArgPorts)
    {
        var argList = new List<SqlArgumentBase>();
        foreach (var arg in callArgPorts)
        {
            var qualifiedExpr = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(SourceDataName),
                Sql.SingleNameExpr(arg.Name));
            argList.Add(Sql.Argument(qualifiedExpr));
        }
        // A dotted name becomes a left-nested qualified name, e.g. "db.sch.proc" →
        // ((db.sch).proc); a name without dots stays a single name.
        var nameParts = spName.Split('.');
        SqlExprName funcExpr;
        if (nameParts.Length == 1)
        {
            funcExpr = Sql.SingleNameExpr(nameParts[0]);
        }
        else
        {
            SqlExprName current = Sql.SingleNameExpr(nameParts[0]);
            for (var i = 1; i < nameParts.Length; i++)
                current = Sql.QualifiedNameExpr(current, Sql.SingleNameExpr(nameParts[i]));
            funcExpr = current;
        }
        return Sql.FunctionExpr(funcExpr, Sql.ArgumentList(argList));
    }

    /// <summary>
    /// An empty or null procedure name falls back to the transformation name, so the generated call
    /// and registrations always have a name.
    /// </summary>
    private static string ResolveSpName(InfPcConnectedNormalSpTransformation transformation)
    {
        if (string.IsNullOrEmpty(transformation.StoredProcedureName))
            return transformation.Name;
        return transformation.StoredProcedureName;
    }

    private static SqlWithCte ReportIssues(
        InfPcConnectedNormalSpTransformation transformation,
        IEtlIrToDbtContext ctx,
        SqlWithCte withCte)
    {
        // This issue is attached to every generated query, whatever the connection or ports.
        withCte = ctx.AddIssueToElement(withCte, IssueName.InformaticaPcConnectedSpEmittedAsPerRowCall,
            transformation.Name);

        // $Source, $Target and $DBConnectionName are resolved at runtime by the Informatica Integration Service.
        if (!string.IsNullOrEmpty(transformation.ConnectionInformation)
            && !BuiltInConnections.Contains(transformation.ConnectionInformation))
        {
            // Only a non-empty connection that is not built in is reported, keyed by
            // transformation id with its name and connection text as message arguments.
            ctx.AssessmentReportsServiceForContainer
                .RegisterEwi(transformation.Id, IssueName.InformaticaPcStoredProcedureNamedConnection,
                    transformation.Name, transformation.ConnectionInformation);
        }
        InfPcStoredProcedureTranslationPlanning.ReportDefaultValueErrors(transformation, ctx.AssessmentReportsServiceForContainer);
        return withCte;
    }
}
