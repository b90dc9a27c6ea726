using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates DisconnectedStoredProcedure (Pre/Post-Load Stored Procedure) transformations
/// into dbt folder pre/post hooks.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DisconnectedStoredProcedureTranslator
    : BaseGenericTransformationTranslator<InfPcDisconnectedStoredProcedure>
{
    /// <summary>
    /// Connection values are compared case-insensitively. An empty value is accepted the same way
    /// as $Source or $Target.
    /// </summary>
    private const string SourceConnection = "$Source";
    private const string TargetConnection = "$Target";

    private const string SpTypeSourcePreLoad = "Source Pre Load";
    private const string SpTypeSourcePostLoad = "Source Post Load";
    private const string SpTypeTargetPreLoad = "Target Pre Load";
    private const string SpTypeTargetPostLoad = "Target Post Load";

    private const string FolderStaging = "staging";
    private const string FolderMarts = "marts";
    private const string SqlKeywordNull = "NULL";

    private readonly ILogger? logger;
    private readonly IObjectReferenceCalculator? referenceCalculator;
    private readonly IMigrationDataService? migrationData;
    private readonly IDependencyGraph? dependencyGraph;

    /// <summary>
    /// Every import allows a default, so any service may be null. The fields are used only through
    /// null-conditional calls or helpers that receive them as nullable.
    /// </summary>
    [ImportingConstructor]
    public DisconnectedStoredProcedureTranslator(
        [Import(AllowDefault = true)] IObjectReferenceCalculator? referenceCalculator = null,
        [Import(AllowDefault = true)] IMigrationDataService? migrationData = null,
        [Import(AllowDefault = true)] IDependencyGraph? dependencyGraph = null,
        [Import(AllowDefault = true)] ILogger? logger = null)
    {
        this.referenceCalculator = referenceCalculator;
        this.migrationData = migrationData;
        this.dependencyGraph = dependencyGraph;
        this.logger = logger;
    }

    protected override ITranslationResult[] Translate(
        InfPcDisconnectedStoredProcedure sp,
        IEtlIrToDbtContext ctx)
    {
        // A blank or whitespace-only Call Text produces no artifacts. The transformation is logged
        // and skipped instead of raising an error.
        if (string.IsNullOrWhiteSpace(sp.CallText))
        {
            logger?.LogWarning(
                "Disconnected SP transformation {SpName} has an empty Call Text and will be skipped. Verify the 'Call Text' attribute is populated in the Informatica mapping.",
                sp.Name);
            return [];
        }

        // Determine hook type and folder from stored procedure type
        if (!TryMapSpType(sp.StoredProcedureType, out string folderName, out DbtHookType hookType))
        {
            // Stored procedure types outside the four load types produce no hook, and nothing is
            // logged.
            return [];
        }

        // Extract variable definitions from context for parameter replacement
        IReadOnlyList<EtlVariableDefinition> varDefinitions =
            (ctx as IContextWithVariables)?.AllDefinitions ?? [];

        // Parse failures throw InvalidOperationException. They are not caught here, so they
        // propagate out of Translate rather than returning an empty result.
        ISqlStatement? callStatement = ParseAndTransformCallText(sp.CallText, varDefinitions);
        if (callStatement == null)
        {
            return [];
        }

        // Check ConnectionInformation for values other than source or target
        if (!string.IsNullOrEmpty(sp.ConnectionInformation)
            && !sp.ConnectionInformation.Equals(SourceConnection, StringComparison.OrdinalIgnoreCase)
            && !sp.ConnectionInformation.Equals(TargetConnection, StringComparison.OrdinalIgnoreCase))
        {
            // The issue is attached to the statement, but the hook is still emitted. An
            // unsupported connection therefore never suppresses the call.
            callStatement = ctx.AddIssueToElement(
                callStatement,
                IssueName.InformaticaPcStoredProcedureNamedConnection,
                sp.Name,
                sp.ConnectionInformation);
        }

        // Validate only one target exists in DAG
        if (ctx.DagPipeline?.Nodes?.Count(node =>
            node.Element is TargetTransformation ||
            node.Element is UpdateStrategyTargetTransformation ||
            node.Element is OptimizedUpdateStrategyTargetTransformation) > 1)
        {
            // This runs only when more than one target node exists. A null pipeline or node list
            // makes the comparison false, so no issue is added.
            callStatement = ctx.AddIssueToElement(
                callStatement,
                IssueName.InformaticaPcStoredProcedureFolderHookGranularity);
        }

        // Rendering goes through the issue-decorated statement, so any issue added above travels
        // with the hook text.
        string spCallString = GetModelQueryString(callStatement, ctx, null).Trim();

        // Name parts are taken from the raw Call Text for lineage and dependency registration.
        var (databaseName, schemaName, storedProcedureName, callSignature) = ExtractProcedureNameParts(sp.CallText);

        // The lineage and dependency registration below use name parts from the raw Call Text.
        // They are not taken from the rewritten statement.
        string spLineageId = ctx.GetLineageIdForTransformation(sp);
        // This produces the hook location, for example "staging/+pre-hook" or "marts/+post-hook".
        string hookTypeName = hookType == DbtHookType.PreHook ? "pre-hook" : "post-hook";

        InfPcStoredProcedureNameUtils.RegisterCallLineage(referenceCalculator, migrationData, logger, spLineageId, ctx.CurrentFileName, databaseName, schemaName, storedProcedureName, callSignature, sp.Name);
        InfPcStoredProcedureNameUtils.RegisterObjectDependency(dependencyGraph, logger, spLineageId, storedProcedureName, sp.Name);
        // This must not stop hook generation. Failures inside are logged as warnings.
        RegisterAdditionalInfo(sp, ctx, folderName, hookTypeName);

        // ExecutionOrder is carried into the hook so that several hooks on the same folder keep
        // their relative order.
        DbtFolderHook dbtFolderHook = new(folderName, spCallString, hookType, sp.ExecutionOrder);

        return [dbtFolderHook];
    }

    /// <summary>
    /// Registers stored-procedure information into the AdditionalInformation artifact:
    /// the common stored procedure metadata plus the dbt hook location.
    /// </summary>
    private void RegisterAdditionalInfo(
        InfPcDisconnectedStoredProcedure sp,
        IEtlIrToDbtContext ctx,
        string folderName,
        string hookTypeName)
    {
        // Assessment metadata is best effort. Any exception is swallowed after logging, so the
        // hook is still returned.
        try
        {
            var service = ctx.AssessmentReportsServiceForContainer;

            // Common metadata shared with other stored procedure translators.
            InfPcStoredProcedureNameUtils.RegisterCommonAdditionalInfo(
                sp.Id, sp.CallText, sp.StoredProcedureType, sp.ConnectionInformation,
                service, logger, sp.Name);

            // dbt-specific metadata: the hooks folder the SP call is rendered into.
            service.RegisterAdditionalInfo(sp.Id, "dbtHookLocation", $"{folderName}/+{hookTypeName}");
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Additional info registration failed for SP {SpName}; continuing.", sp.Name);
        }
    }

    /// <summary>
    /// Extracts the database, schema, procedure name and call signature from the Call Text.
    /// </summary>
    internal static (string? DatabaseName, string? SchemaName, string? StoredProcedureName, string? CallSignature) ExtractProcedureNameParts(string callText)
    {
        var (schema, procedure, fullName, database) = InfPcStoredProcedureNameUtils.ExtractProcedureNameParts(callText);
        return (database, schema, procedure, fullName);
    }

    /// <summary>
    /// Parses the Call Text using the SQL parser and transforms it for dbt compatibility.
    /// </summary>
    internal static ISqlStatement? ParseAndTransformCallText(
        string callText,
        IReadOnlyList<EtlVariableDefinition> varDefinitions,
        (string Database, string Schema)? connectionMapping = null)
    {
        // The original, untrimmed callText is kept for error messages.
        string trimmedCallText = callText.Trim();

        // Remove EXEC prefix if present
        string statementBase = InfPcStoredProcedureNameUtils.ExecPrefixRegex.Replace(trimmedCallText, string.Empty).Trim();

        // Append empty parentheses when the call has none so it parses as a function call.
        string sql = statementBase.Contains('(') ? statementBase : statementBase + "()";

        var parser = new SqlParser();
        SqlExpr expr;
        try
        {
            // Any parser exception is wrapped with the Call Text so the failing mapping can be
            // identified.
            expr = parser.ParseExpr(sql);
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException(
                $"Failed to parse Call Text '{callText}': {ex.Message}",
                ex);
        }

        // A null result is treated as a parse failure, separate from a thrown exception.
        if (expr == null)
        {
            throw new InvalidOperationException(
                $"Failed to parse Call Text '{callText}': Parser returned null. The Call Text may contain SQL keywords as identifiers or invalid syntax.");
        }

        // Only a function call form is accepted. Any other expression shape is rejected.
        if (expr is not SqlFunctionExpr function)
        {
            throw new InvalidOperationException(
                $"Failed to parse Call Text '{callText}': Expected function expression but got {expr.GetType().Name}.");
        }

        // Extract parameters from the function arguments
        List<SqlArgument> parameters = [];
        // Arguments without an extractable expression are dropped, so the rewritten call can have
        // fewer arguments than the original.
        if (function.ArgumentList?.Arguments != null)
        {
            foreach (var argBase in function.ArgumentList.Arguments)
            {
                SqlExpr? argExpr = FunctionArgumentUtils.GetExpression(argBase);
                if (argExpr != null)
                {
                    var transformedArg = TransformArgumentExpr(argExpr, varDefinitions);
                    parameters.Add(Sql.Argument(transformedArg));
                }
            }
        }

        // This throws when the name is neither a simple nor a dot-qualified name.
        SqlName callName = BuildSqlName(function.Name, callText);

        // When a connection mapping applies, the call name becomes <database>.<schema>.<proc>,
        // using the mapped database and schema; otherwise the original name is preserved.
        if (connectionMapping is { } mapping)
        {
            // Drop the original qualifier and keep only the procedure name.
            SqlExpr bareName = function.Name is SqlQualifiedNameExpr qualifiedName
                ? qualifiedName.Right
                : function.Name;
            // Mapped names always have three parts. For example, mapping (DW, ETL) turns "EXEC
            // a.b.load_x(1)" into DW.ETL.load_x(1). Only the rightmost part of the original name
            // is kept, so both a one-part and a three-part original end up with the same prefix.
            callName = Sql.DotName(Sql.DotName(Sql.SimpleName(mapping.Database), Sql.SimpleName(mapping.Schema)), BuildSqlName(bareName, callText));
        }

        // With no surviving arguments, the call renders with an empty argument list.
        SqlArgumentList argumentList = Sql.ArgumentList([.. parameters]);
        SqlRoutineInvocation routineInvocation = Sql.RoutineInvocation(callName, argumentList);

        // Transform to EXEC statement (dbt-compatible)
        return Sql.Call(routineInvocation);
    }

    /// <summary>
    /// Transforms an argument expression for dbt compatibility.
    /// Converts parameter references to string literals for dbt-compatible SQL.
    /// This ensures dbt generates: EXEC proc(''12'', ''Value'') instead of EXEC proc($param1, $param2)
    /// </summary>
    private static SqlExpr TransformArgumentExpr(
        SqlExpr expr,
        IReadOnlyList<EtlVariableDefinition> varDefinitions)
    {
        return expr switch
        {
            // Convert any identifier - variable reference, NULL keyword, or generic string → 'string'
            SqlSingleNameExpr singleName => ConvertIdentifierToString(singleName, varDefinitions),

            // Convert qualified names (schema.table references) to string literals
            SqlQualifiedNameExpr qualifiedName => ConvertQualifiedNameToString(qualifiedName),

            // Convert double-quoted strings "..." → '...' (keep as literal)
            SqlLiteralExpr literal when IsDoubleQuotedString(literal) => ConvertDoubleQuotedToSingleQuoted(literal),

            // All other expressions remain unchanged
            _ => expr
        };
    }

    /// <summary>
    /// Converts any identifier to a string literal for dbt compatibility.
    /// Handles: Variable references ($param1), NULL keyword, and generic string identifiers.
    /// </summary>
    private static SqlExpr ConvertIdentifierToString(
        SqlSingleNameExpr singleName,
        IReadOnlyList<EtlVariableDefinition> varDefinitions)
    {
        string nameText = singleName.Name.Text;

        // Preserve SQL NULL keyword (case-insensitive)
        if (nameText.Equals(SqlKeywordNull, StringComparison.OrdinalIgnoreCase))
        {
            // NULL stays an unquoted keyword so the procedure receives SQL NULL instead of the
            // string 'NULL'.
            return singleName;
        }

        // Handle variable references ($ prefix) - attempt to resolve to actual variable definition
        if (nameText.StartsWith('$'))
        {
            // Strip $ prefix for variable name lookup
            string nameProcessed = nameText.TrimStart('$');

            // Search for variable definition by processed name (case-insensitive)
            EtlVariableDefinition? varDef = varDefinitions.FirstOrDefault(varDef =>
                varDef.Name.Equals(nameProcessed, StringComparison.OrdinalIgnoreCase));
            if (varDef != null)
            {
                // Only $-names that match a variable definition become dbt variable references.
                // The lookup ignores case and the leading $ signs.
                return DbtUtils.CreateDbtVariableReference(new EtlVariableReference() { ReferencedVariable = varDef });
            }
        }

        // Check if it's a double-quoted generic identifier (e.g. "dts_load")
        // which might have been parsed as a SqlNameIdentifier instead of a literal
        if (nameText.StartsWith('"') && nameText.EndsWith('"') && nameText.Length > 1)
        {
            // The Length > 1 guard keeps a lone '"' from being cut to a negative length. For
            // example, "dts_load" becomes dts_load before quoting.
            nameText = nameText.Substring(1, nameText.Length - 2);
        }

        // Convert any other identifier to string literal
        // This handles variable references and other identifiers that need string quoting
        return Sql.LiteralExpr(Sql.Literal(nameText));
    }

    /// <summary>
    /// Converts schema-qualified name to string literal for dbt compatibility.
    /// e.g., schema.table → 'schema.table'
    /// </summary>
    private static SqlExpr ConvertQualifiedNameToString(SqlQualifiedNameExpr qualifiedName) {
        // The complete dotted name is taken as one string. For example, schema.table becomes
        // 'schema.table'.
        string nameText = qualifiedName.GetName(NameFormat.Complete);

        // Strip surrounding double quotes
        if (nameText.StartsWith('"') && nameText.EndsWith('"') && nameText.Length > 1)
        {
            // Quotes are stripped only when they surround the whole name. Quotes around an inner
            // part are kept.
            nameText = nameText.Substring(1, nameText.Length - 2);
        }

        return Sql.LiteralExpr(Sql.Literal(nameText));
    }

    /// <summary>
    /// Builds a SqlName from the function name expression.
    /// </summary>
    private static SqlName BuildSqlName(SqlExpr name, string callText)
    {
        return name switch
        {
            SqlSingleNameExpr singleExpr => Sql.SimpleName(singleExpr.Name.Text),
            SqlQualifiedNameExpr qualifiedExpr => Sql.DotName(
                BuildSqlName(qualifiedExpr.Left, callText),
                BuildSqlName(qualifiedExpr.Right, callText)),
            _ => throw new InvalidOperationException(
                $"Failed to extract procedure name from Call Text '{callText}': " +
                $"Unexpected name expression type {name.GetType().Name}.")
        };
    }

    /// <summary>
    /// Checks if a literal is a double-quoted string.
    /// </summary>
    private static bool IsDoubleQuotedString(SqlLiteralExpr literal)
    {
        string text = literal.Literal.Text;
        // Only the outer characters are checked. The inner content is not validated.
        return text.StartsWith('"') && text.EndsWith('"');
    }

    /// <summary>
    /// Converts a double-quoted string to a single-quoted string literal.
    /// </summary>
    private static SqlExpr ConvertDoubleQuotedToSingleQuoted(SqlLiteralExpr literal)
    {
        string content = literal.Literal.Text;
        // Remove surrounding double quotes
        string innerContent = content.Substring(1, content.Length - 2);
        // De-escape quotes: \" → ", ''→ ' before wrapping in new quotes
        innerContent = innerContent.Replace("\\\"", "\"");
        // Escaped double quotes are unescaped first and doubled single quotes second. For example,
        // "it''s \"x\"" becomes it's "x". After that, Sql.Literal performs the quoting for the new
        // literal.
        innerContent = innerContent.Replace("''", "'");

        return Sql.LiteralExpr(Sql.Literal(innerContent));
    }

    /// <summary>
    /// Maps Informatica stored procedure type to dbt folder and hook type.
    /// </summary>
    private static bool TryMapSpType(
        string? spType,
        out string folderName,
        out DbtHookType hookType)
    {
        // Matching is exact and case-sensitive. For example, "source pre load" falls to default.
        switch (spType)
        {
            // Source-side procedures go to the staging folder.
            case SpTypeSourcePreLoad:
                folderName = FolderStaging;
                hookType = DbtHookType.PreHook;
                return true;

            case SpTypeSourcePostLoad:
                folderName = FolderStaging;
                hookType = DbtHookType.PostHook;
                return true;

            // Target-side procedures go to the marts folder.
            case SpTypeTargetPreLoad:
                folderName = FolderMarts;
                hookType = DbtHookType.PreHook;
                return true;

            case SpTypeTargetPostLoad:
                folderName = FolderMarts;
                hookType = DbtHookType.PostHook;
                return true;

            default:
                // Other stored procedure types are not mapped to hooks
                folderName = string.Empty;
                // When false is returned, the out values are placeholders only and callers must
                // not use them.
                hookType = DbtHookType.PreHook;
                return false;
        }
    }
}
