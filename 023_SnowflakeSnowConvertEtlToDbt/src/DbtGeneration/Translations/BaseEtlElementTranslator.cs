using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Tools.PrettyPrinter;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Miberia.Snow.Issues;
using Miberia.Snow.SnowConvert.API;
using Miberia.SnowFlake.Sql.Ast;
using SelveDor.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Base translator for ETL IR elements that produce dbt artifacts.
/// </summary>
public abstract class BaseEtlElementTranslator : IEtlIrElementToDbtArtifactTranslator
{
    /// <summary>
    /// Shared emitter that every builder method below uses to create AST nodes.
    /// </summary>
    protected static SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Name of the CTE that CreateSourceDataSelect and CreateSsisErrorOutputModel select from.
    /// Those selects alias it with SourceDataAlias, so both names appear in every generated
    /// error-output query.
    /// </summary>
    protected const string SourceDataName = "source_data";
    /// <summary>
    /// Message of the InvalidOperationException that CreateCteFromInput throws when the context
    /// finds no incoming entity for the transformation.
    /// </summary>
    public const string NoIncomingEntityMessage= "Transformation has no incoming entity";
    protected const string SourceDataAlias = "sd";
    /// <summary>
    /// Name of the two extra columns that CreateErrorOutputModel appends as typed NULLs after the
    /// input columns.
    /// </summary>
    private const string ErrorCodeColumn = "ErrorCode";
    private const string ErrorColumnColumn = "ErrorColumn";

    /// <summary>
    /// Source-origin strings (first argument of the dbt <c>source()</c> call). <c>raw</c> is the
    /// raw source landing and the fallback for any reference that has no other origin.
    /// <c>landing</c> is the transformation landing. The strings are the literal contract of the
    /// generated <c>source('raw', …)</c> / <c>source('landing', …)</c> calls.
    /// </summary>
    protected internal const string RawSourceOrigin = "raw";
    /// <summary>
    /// Used by ResolveLookupSource when a Lookup carries an ingestion landing. Any other caller
    /// that passes no origin ends up with RawSourceOrigin instead.
    /// </summary>
    protected internal const string LandingSourceOrigin = "landing";

    /// <summary>
    /// Shared fallback table name used when a SQL query has no FROM/USING clause.
    /// In Oracle, "DUAL" is a built-in single-row pseudo-table.
    /// </summary>
    public const string FallbackTableName = "DUAL";
    /// <summary>
    /// Model name that ResolveSourceModelInfo returns when neither the connected input columns nor
    /// the context's incoming model yield a name.
    /// </summary>
    protected const string NotFoundPlaceholder = "NOT_FOUND";
    /// <summary>
    /// Printer options shared by both GetModelQueryString overloads, so every generated model is
    /// laid out the same way.
    /// </summary>
    private static readonly PrettyPrinterOptions PrinterOptionsForGeneratedModels = PrettyPrinterOptions.Spaced(3, 3);
    protected const string Indent = "    ";

    /// <summary>
    /// Implemented by each derived translator as part of IEtlIrElementToDbtArtifactTranslator.
    /// </summary>
    public abstract string TypeNameToApplyTo { get; }

    /// <summary>
    /// Entry point that derived translators implement. They assemble their dbt artifacts from the
    /// helpers in this class and return them as translation results.
    /// </summary>
    public abstract ITranslationResult[] Translate(Models.Transformation transformation, IEtlIrToDbtContext ctx);

    /// <summary>
    /// Builds ROW_NUMBER() OVER (PARTITION BY … ORDER BY …), with the partition expressions joined
    /// by commas in list order. For example, [cust_id, region] with ORDER BY load_ts gives
    /// ROW_NUMBER() OVER (PARTITION BY cust_id, region ORDER BY load_ts).
    /// </summary>
    protected static SqlWindowFunctionExpr AssembleRowNumberWindow(List<SqlExpr> partitionExpressions, SqlOrderBy orderByClause)
    {
        var rowNumberFunctionExpr = Sql.FunctionExpr(Sql.SingleNameExpr("ROW_NUMBER"));

        var partition = Sql.WindowPartitionClause(
            partitionReference: partitionExpressions.ToSeq<SqlExpr, SqlComma>());

        var windowSpec = Sql.WindowSpecification(
            partitionClause: partition,
            orderByClause: orderByClause);

        var windowRef = Sql.WindowNameOrSpecification(windowSpec);

        return Sql.WindowFunctionExpr(rowNumberFunctionExpr, windowRef);
    }

    /// <summary>
    /// Normalizes the instance name once, then looks for a Source or Lookup location instance whose
    /// normalized name matches it, ignoring case. Returns that instance's group name, or null when
    /// the mapping is not an override, nothing matches, or the instance is not to be varified.
    /// </summary>
    protected static string ResolveSourceGroupOrigin(IEtlIrToDbtContext ctx, string instanceName)
    {
        var matchKey = MappingLocationOverrideMetadata.NormalizeModelMatchKey(instanceName);
        return ResolveVarifiedGroup(
            ctx,
            i => (i.Kind == InstanceLocationKind.Source || i.Kind == InstanceLocationKind.Lookup)
                && string.Equals(
                    MappingLocationOverrideMetadata.NormalizeModelMatchKey(i.InstanceName),
                    matchKey,
                    StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Only contexts that implement IInfPcDbtOverrideContext and carry an override mapping can
    /// yield a group. The first instance that matches wins, so a later duplicate is never
    /// considered. A matching instance that ShouldVarify rejects still gives null rather than
    /// moving on to the next match.
    /// </summary>
    private static string ResolveVarifiedGroup(IEtlIrToDbtContext ctx, Func<InstanceLocationOverride, bool> matchInstance)
    {
        var locationOverride = (ctx as IInfPcDbtOverrideContext)?.LocationOverride;
        if (locationOverride is not { IsOverrideMapping: true })
        {
            return null;
        }

        var instance = locationOverride.Instances.FirstOrDefault(matchInstance);
        return instance is not null && locationOverride.ShouldVarify(instance)
            ? instance.GroupName
            : null;
    }

    /// <summary>
    /// Works in two passes over Source instances only, so Lookups never match here. The first pass
    /// needs both the instance name and the table name to match, ignoring case. If that pass gives
    /// null, for no match or for an instance that is not varified, the second pass accepts any
    /// Source reading the same table, whatever its instance name.
    /// </summary>
    protected static string ResolveSourceGroupOriginForTable(IEtlIrToDbtContext ctx, string instanceName, string tableName)
    {
        var matchKey = MappingLocationOverrideMetadata.NormalizeModelMatchKey(instanceName);
        return ResolveVarifiedGroup(
            ctx,
            i => i.Kind == InstanceLocationKind.Source
                && string.Equals(
                    MappingLocationOverrideMetadata.NormalizeModelMatchKey(i.InstanceName),
                    matchKey,
                    StringComparison.OrdinalIgnoreCase)
                && string.Equals(i.TableName, tableName, StringComparison.OrdinalIgnoreCase))
            ?? ResolveVarifiedGroup(
                ctx,
                i => i.Kind == InstanceLocationKind.Source
                    && string.Equals(i.TableName, tableName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Splits a Lookup Table Name into <c>(Database, Schema, Table)</c>. The Lookup
    /// convention is <c>(?:db.)?(?:schema.)?table</c>; all components stay verbatim.
    /// A non-qualified input collapses to <c>(null, null, lookupTableName)</c>.
    /// Exposed for unit testing.
    /// </summary>
    protected internal static (string DatabasePart, string SchemaPart, string TablePart) SplitLookupTableName(string lookupTableName)
    {
        // Null, empty or whitespace input comes back unchanged in the table slot, with no schema
        // or database.
        if (string.IsNullOrWhiteSpace(lookupTableName))
        {
            return (null, null, lookupTableName);
        }

        // Only the last three entries are used. For parts [a, b, c, d] the result is (b, c, d),
        // and for [sch, tbl] it is (null, sch, tbl).
        var parts = CommonUtils.SplitQualifiedName(lookupTableName);
        var tablePart = parts[^1];
        // A single part, or an empty last part, keeps the whole input as the table name rather
        // than a partial split.
        if (parts.Count < 2 || string.IsNullOrEmpty(tablePart))
        {
            return (null, null, lookupTableName);
        }

        // An empty schema or database part becomes null. For example, [db, "", tbl] gives (db,
        // null, tbl).
        var schemaPart = parts[^2];
        var databasePart = parts.Count >= 3 ? parts[^3] : null;
        return (
            string.IsNullOrEmpty(databasePart) ? null : databasePart,
            string.IsNullOrEmpty(schemaPart) ? null : schemaPart,
            tablePart);
    }

    /// <summary>
    /// Decides how a Lookup transformation should reference its source. Pipeline
    /// order:
    /// <list type="number">
    /// <item>Ingestion landing landmark on the Lookup itself: the original relational
    /// identity is read from the landing source domain.</item>
    /// <item>Location varification. When the loaded model is an override mapping,
    /// the Lookup resolves to its varified source group (table part only), or to the
    /// literal source name without an origin when no group applies.</item>
    /// <item>Literal parse of the Lookup's Source Table Name: an unqualified name has no
    /// origin; a qualified one uses the Lookup's sanitized name as source name.</item>
    /// </list>
    /// </summary>
    protected static LookupSourceResolution ResolveLookupSource(IEtlIrToDbtContext ctx, LookupTransformation transformation)
    {
        // An ingestion landing takes priority over everything else. Its table, schema and database
        // are used as-is under the landing origin.
        if (transformation.IngestionLanding is { } landing)
        {
            return new LookupSourceResolution(
                LandingSourceOrigin,
                landing.Table,
                landing.Schema,
                landing.Database);
        }

        // Override mappings never use the Lookup's own schema or database. They carry either a
        // group name or no origin at all.
        var locationOverride = (ctx as IInfPcDbtOverrideContext)?.LocationOverride;
        if (locationOverride is { IsOverrideMapping: true })
        {
            // The Lookup's dbt model name is used as the instance name to match. Without a
            // varified group, the full literal Source text is returned with no origin, qualified
            // or not.
            var sourceGroup = ResolveSourceGroupOrigin(ctx, ctx.GetModelName(transformation));
            if (sourceGroup is null)
            {
                return new LookupSourceResolution(Origin: null, transformation.Source, Schema: null, Database: null);
            }

            // With a group, only the table part survives. For example, "db.sch.tbl" under group g
            // gives origin g with table tbl.
            var tableName = SplitLookupTableName(transformation.Source).TablePart;
            return new LookupSourceResolution(sourceGroup, tableName, Schema: null, Database: null);
        }

        // Literal parse for non-override mappings. The origin is null only when the name carries
        // no qualifier at all.
        var (database, schema, table) = SplitLookupTableName(transformation.Source);
        if (schema is null && database is null)
        {
            return new LookupSourceResolution(Origin: null, table, Schema: null, Database: null);
        }

        // A qualified name uses the Lookup's sanitized, lower-cased name as the source name. Only
        // the schema part goes through variable-token resolution; the database part stays
        // verbatim.
        var sourceName = EtlNameUtilities.SanitizeIdentifier(transformation.Name, isField: true).ToLowerInvariant();
        return new LookupSourceResolution(sourceName, table, ResolveSchemaVariableTokens(schema, ctx), database);
    }

    /// <summary>
    /// Returns the Lookup's schema part with any embedded project-variable tokens
    /// substituted using the current scope, so generated model SQL never contains
    /// the project-generator placeholder (e.g. <c>__PROJECT_VARIABLE_VAR_NAME__</c>).
    /// A schema part without any tokens, a part with an undeclared token, or a context
    /// that does not expose variables, falls through to the literal text.
    /// </summary>
    private static string ResolveSchemaVariableTokens(string schema, IEtlIrToDbtContext ctx)
    {
        // The replacement is all or nothing. The literal schema comes back unless every token in
        // it resolves to a declared, visible project variable.
        if (string.IsNullOrEmpty(schema))
        {
            return schema;
        }

        // SubstituteVariableTokens returns the schema with tokens masked, plus the list of
        // placeholders. An empty list means the schema held no tokens.
        var (masked, placeholders) = SqlPlaceholderUtils.SubstituteVariableTokens(schema);
        if (placeholders.Count == 0)
        {
            return schema;
        }

        if (ctx is not IContextWithVariables context)
        {
            return schema;
        }

        // The same definitions list drives both the declaration check and the later replacement,
        // so the two always agree.
        var variableDefinitions = context.AllDefinitions;
        foreach (var (_, varName) in placeholders)
        {
            // A single undeclared or invisible variable is enough to keep the whole schema
            // literal, with no partial substitution.
            if (!IsDeclaredProjectVar(varName, variableDefinitions, ctx.CurrentContextName))
            {
                return schema;
            }
        }

        return SqlPlaceholderUtils.ReplacePlaceholdersWithJinja(
            masked,
            placeholders,
            variableDefinitions,
            currentMappingName: ctx.CurrentContextName);
    }

    /// <summary>
    /// Returns <c>true</c> when <paramref name="varName"/> is declared as a project
    /// variable visible to <paramref name="dataPipelineName"/>. Missing declarations stay literal.
    /// </summary>
    private static bool IsDeclaredProjectVar(
        string varName,
        IReadOnlyList<Variables.EtlVariableDefinition> variableDefinitions,
        string dataPipelineName)
    {
        // Two checks apply. The name must be a defined variable, and at least one definition
        // visible to the pipeline must match it by Name or by ConstantReference, ignoring case.
        if (!SqlPlaceholderUtils.IsDefinedVariableName(varName, variableDefinitions))
        {
            return false;
        }

        return variableDefinitions.Any(definition =>
            definition.IsProjectVarVisibleTo(dataPipelineName) &&
            (string.Equals(definition.Name, varName, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(definition.ConstantReference, varName, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Feeds every session SQL override of a connected Lookup through
    /// <see cref="IEtlSqlProcessor"/> so lineage records the columns the override selects.
    /// A "Lookup Sql Override" that does not parse cleanly registers a conversion-level issue.
    /// Wrapped in try/catch so a failing override never aborts the translation.
    /// </summary>
    protected static void RegisterSessionLookupOverrideLineage(
        IEtlSqlProcessor sqlProcessor,
        InfPcLookup lookup,
        IEtlIrToDbtContext ctx)
    {
        // Every session override edge goes through lineage capture, whatever its label. Only edges
        // labelled "Lookup Sql Override" that fail the parse probe also register the coverage
        // issue.
        foreach (var edge in lookup.InfPcSession().SessionOverrideEdges)
        {
            if (string.Equals(edge.Label, "Lookup Sql Override", StringComparison.OrdinalIgnoreCase)
                && InfPcLookupOverrideIssueDetector.IsUnparseable(edge.Sql, InfPcLookupOverrideIssueDetector.ParsesCleanlyProbe(sqlProcessor, ctx.CurrentFileName)))
            {
                ctx.RegisterConversionLevelIssue(
                    IssueName.InfPcLookupOverrideCoverageIssue,
                    edge.CallerLineageId,
                    sqlProcessor.CurrentLanguageName);
            }

            // Tokens are masked before processing. Unlike the target variant, the placeholder list
            // is discarded here, so no placeholder-to-field mapping reaches the processor.
            var (sqlCode, _) = SqlPlaceholderUtils.SubstituteVariableTokens(edge.Sql);
            try
            {
                // The edge's caller lineage id ties the lineage found in the override to the
                // calling element.
                sqlProcessor.TransformSqlQuery(sqlCode,
                    ctx.CurrentFileName,
                    null,
                    edge.CallerLineageId);
            }
            catch (Exception e)
            {
                // Failures are caught per edge, so one bad override is logged and the remaining
                // edges are still processed.
                ctx.Logger.LogWarning(e,
                    "Lineage capture failed for session lookup override on Lookup {LookupName}; continuing translation.",
                    lookup.Name);
            }
        }
    }

    /// <summary>
    /// Counterpart of <see cref="RegisterSessionLookupOverrideLineage"/> for
    /// session Target-side overrides (PreSQL / PostSQL). Variable tokens are masked and
    /// passed to the processor as a placeholder-to-field mapping.
    /// </summary>
    protected static void RegisterSessionTargetOverrideLineage(
        IEtlSqlProcessor sqlProcessor,
        TargetTransformation target,
        IEtlIrToDbtContext ctx)
    {
        // Same per-edge loop as the Lookup variant, but without the unparseable-SQL issue check.
        foreach (var edge in target.InfPcSession().SessionOverrideEdges)
        {
            var (masked, placeholders) = SqlPlaceholderUtils.SubstituteVariableTokens(edge.Sql);
            // The mapping lets the lineage processor relate each masked placeholder back to its
            // variable field.
            var placeholderToField = SqlPlaceholderUtils.BuildPlaceholderMapping(placeholders);
            try
            {
                sqlProcessor.TransformSqlQuery(masked,
                    ctx.CurrentFileName,
                    null,
                    edge.CallerLineageId,
                    placeholderToField);
            }
            catch (Exception e)
            {
                ctx.Logger.LogWarning(e,
                    "Lineage capture failed for session target override on Target {TargetName}; continuing translation.",
                    target.Name);
            }
        }
    }

    /// <summary>
    /// Returns one of two shapes. In macro generation it returns a plain table name with an
    /// optional AS alias. Otherwise it returns the ref('name') call wrapped as a table function
    /// factor, with the alias attached when given.
    /// </summary>
    protected internal static SqlTableFactor CreateTableRef(string modelName, ReferencedModelKind refKind, IEtlIrToDbtContext ctx, string aliasName = null)
    {
        // FormatModelRefName also returns the name unchanged in macro mode, so the referenced
        // model kind only affects the name outside macros.
        var refName = FormatModelRefName(modelName, refKind, ctx);

        if (ctx.IsGeneratingMacro)
        {
            var options = aliasName != null
                ? new[] { Sql.AsCorrelationName(true, Sql.SimpleName(aliasName)) }
                : [];
            return Sql.TableOrQueryFactor(Sql.SimpleName(refName), options);
        }

        // The formatted model name becomes a string literal, the single argument of ref().
        var modelNameLiteral = Sql.LiteralExpr(Sql.Literal(refName));

        var refFunction = Sql.FunctionExpr(
            Sql.SingleNameExpr("ref"),
            Sql.ArgumentList(Sql.Argument(modelNameLiteral)));

        // The call is wrapped in a parenthesized expression and used as a table function factor.
        // CreateSourceCall and CreateSourceCallFromVariable build their source() factors the same
        // way.
        var parenthesizedExpr = Sql.ParenthesizedExpr(new[] { refFunction });

        if (aliasName is not null)
        {
            var correlationName = new[] { Sql.AsCorrelationName(true, Sql.SimpleName(aliasName)) };
            return Sql.TableFunctionFactor(parenthesizedExpr, correlationName);
        }

        return Sql.TableFunctionFactor(parenthesizedExpr);
    }

    protected static string FormatModelRefName(string modelNameExp, ReferencedModelKind kind, IEtlIrToDbtContext ctx)
    {
        if (ctx.IsGeneratingMacro)
        {
            return modelNameExp;
        }

        return DbtModelNameFormatter.FormatModelName(modelNameExp, kind);
    }

    protected internal static SqlTableFunctionFactor CreateSourceCall(string sourceName, string aliasName = null,
        string sourceOrigin = null)
    {
        // An unresolved read falls back to the raw source-origin domain.
        sourceOrigin ??= RawSourceOrigin;
        // Arguments go origin first, then name. For example, sourceName "orders", alias "o" and no
        // origin give source('raw', 'orders') AS o.
        var sourceNameLiteral = Sql.LiteralExpr(Sql.Literal(sourceName));
        var sourceOriginLiteral = Sql.LiteralExpr(Sql.Literal(sourceOrigin));

        var sourceFunction = Sql.FunctionExpr(
            Sql.SingleNameExpr("source"),
            Sql.ArgumentList(
                Sql.Argument(sourceOriginLiteral),
                Sql.Argument(sourceNameLiteral)));

        var parenthesizedExpr = Sql.ParenthesizedExpr(new[] { sourceFunction });

        if (aliasName is not null)
        {
            var correlationName = new[] { Sql.AsCorrelationName(true, Sql.SimpleName(aliasName)) };
            return Sql.TableFunctionFactor(parenthesizedExpr, correlationName);
        }

        return Sql.TableFunctionFactor(parenthesizedExpr);
    }

    /// <summary>
    /// Builds a <c>source('origin', var('CONSTANT_REFERENCE'))</c> source factor for a data flow
    /// source whose <c>SqlCommand</c> or <c>TableName</c> is a bare project-variable
    /// reference, mirroring how <see cref="CreateSourceCall"/> renders
    /// <c>source('origin', 'name')</c> as a table factor.
    /// </summary>
    protected static SqlTableFunctionFactor CreateSourceCallFromVariable(EtlVariableReference variable,
        string aliasName = null, string sourceOrigin = null)
    {
        // An unresolved read falls back to the raw source-origin domain.
        sourceOrigin ??= RawSourceOrigin;
        // The name argument here is a var('…') call built from the variable's constant reference,
        // not a string literal. Only the name is resolved at dbt compile time.
        var variableExpr = CreateBareVarCall(variable.ReferencedVariable.ConstantReference);
        var sourceOriginLiteral = Sql.LiteralExpr(Sql.Literal(sourceOrigin));

        var sourceFunction = Sql.FunctionExpr(
            Sql.SingleNameExpr("source"),
            Sql.ArgumentList(
                Sql.Argument(sourceOriginLiteral),
                Sql.Argument(variableExpr)));

        var parenthesizedExpr = Sql.ParenthesizedExpr(new[] { sourceFunction });

        if (aliasName is not null)
        {
            var correlationName = new[] { Sql.AsCorrelationName(true, Sql.SimpleName(aliasName)) };
            return Sql.TableFunctionFactor(parenthesizedExpr, correlationName);
        }

        return Sql.TableFunctionFactor(parenthesizedExpr);
    }

    /// <summary>
    /// Builds var('&lt;constantReference&gt;'), with the constant reference passed as a string
    /// literal.
    /// </summary>
    private static SqlExpr CreateBareVarCall(string constantReference)
    {
        var variableNameLiteral = Sql.LiteralExpr(Sql.Literal(constantReference));

        return Sql.FunctionExpr(
            Sql.SingleNameExpr("var"),
            Sql.ArgumentList(Sql.Argument(variableNameLiteral)));
    }

    /// <summary>
    /// When <paramref name="factor"/>'s simple name is a variable-token placeholder, returns a
    /// <c>source()</c> factor for the variable name together with that name; otherwise returns
    /// <c>(null, null)</c>.
    /// </summary>
    protected internal static (SqlTableFunctionFactor varFactor, string varName) TryBuildVariableTableSource(
        SqlTableOrQueryFactor factor,
        string simpleName,
        IReadOnlyDictionary<string, string> placeholderToFullToken)
    {
        // Two conditions must both hold: the simple name is a known placeholder, and the factor is
        // unqualified, meaning its full name equals the simple name. A schema-qualified
        // placeholder factor returns (null, null).
        if (!placeholderToFullToken.TryGetValue(simpleName, out var fullToken))
        {
            return (null, null);
        }

        if (!string.Equals(factor.TableOrQuery.GetName(NameFormat.Full), simpleName, StringComparison.OrdinalIgnoreCase))
        {
            return (null, null);
        }

        // TrimStart removes every leading '$', so a token "$$TBL" becomes "TBL". The source() call
        // takes that name as a literal under the raw origin, with no alias and no var() call.
        var constantReference = fullToken.TrimStart('$');
        return (CreateSourceCall(constantReference), constantReference);
    }

    /// <summary>
    /// Replaces a bare variable-token table factor with a source factor and records the
    /// rendered variable reference in <paramref name="varSourceIdentifiers"/>, keyed on the
    /// bare variable name. Returns the <see cref="SqlTableFunctionFactor"/> for the caller to
    /// slot in as a replacement, or <c>null</c> when the factor is not a variable token.
    /// </summary>
    protected internal static SqlTableFunctionFactor TryBuildVariableTableSourceCall(
        SqlTableOrQueryFactor factor,
        string simpleName,
        IReadOnlyDictionary<string, string> placeholderToFullToken,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions,
        string scopeName,
        IDictionary<string, string> varSourceIdentifiers)
    {
        // The dictionary is only written when a factor was built. Repeated variable names
        // overwrite the earlier rendering, and a non-variable factor leaves the dictionary
        // untouched.
        var varsource = TryBuildVariableTableSource(factor, simpleName, placeholderToFullToken);
        var varFactor = varsource.varFactor;
        var varName = varsource.varName;
        if (varFactor is not null && varName is not null)
        {
            varSourceIdentifiers[varName] =
                SqlPlaceholderUtils.RenderVariableToken(
                    varName,
                    variableDefinitions,
                    scopeName);
        }

        return varFactor;
    }

    protected static IntermediateQueryForDbt CreateSsisErrorOutputModel(
        Models.Transformation transformation,
        IEtlIrToDbtContext ctx,
        SqlCommonTableExpression sourceCte,
        IEnumerable<SqlExpr> inputColumns,
        IReadOnlyList<SqlExpr> redirectPredicates,
        Miberia.Snow.Issues.IssueName splitIssue,
        string sourceGroup,
        string modelName,
        DbtArtifactMetadata metadata)
    {
        // All redirect predicates are combined into one WHERE condition, and the split issue is
        // attached to that WHERE clause so it appears beside the filter.
        var redirectWhere = ctx.AddIssueToElement(
            Sql.WhereClause(DataConvertDispositionRules.CombineRedirectPredicates(redirectPredicates)),
            splitIssue);

        // The query shape is WITH <sourceCte> SELECT <inputs>, <error columns> FROM source_data AS
        // sd WHERE <redirect>. The source CTE therefore has to be named source_data.
        IReadOnlyList<ISqlTableFactorOption> sourceDataOptions = [Sql.AsCorrelationName(true, Sql.SimpleName(SourceDataAlias))];
        IReadOnlyList<SqlFromElement>
            fromClauseItems = [Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName), sourceDataOptions.ToSeq())];

        // The input columns are copied into a new list before the error columns are appended, so
        // the caller's sequence is not modified. The error columns always come last.
        var childColumns = inputColumns.ToList();
        childColumns.AddRange(DataConvertDispositionRules.BuildErrorColumns());
        SqlExpr[] outputColumns = childColumns.ToArray();

        SqlSelectBodyClause[] selectBodyClauses = [Sql.FromClause(true, fromClauseItems.ToSeq<SqlFromElement, SqlComma>()), redirectWhere];

        SqlWithElement[] ctes = [sourceCte];

        var selectStatement = Sql.Select(Sql.SelectBody(null, outputColumns, selectBodyClauses));

        ICompound cteUsage = Sql.WithCte(selectStatement, null, ctes.ToSeq<SqlWithElement, SqlComma>());

        // The override name is "<transformation name>_error_output" run through the SSIS
        // identifier formatter. The source group is passed through unchanged.
        return new IntermediateQueryForDbt(
            cteUsage,
            modelName,
            transformation,
            metadata,
            SsisNameUtilities.GetFormattedSsisIdentifier($"{transformation.Name}_error_output"),
            sourceGroup);
    }

    /// <summary>
    /// Throws InvalidOperationException when the transformation has no incoming entity. Otherwise
    /// it resolves the upstream model and its kind, and wraps it in a FROM clause for the shared
    /// source-data CTE builder.
    /// </summary>
    protected virtual SqlCommonTableExpression CreateCteFromInput(Models.Transformation transformation, IEtlIrToDbtContext ctx,
        IEnumerable<SqlExpr> additionalCols = null,
        bool aliasWithInputColumnNames = false, SqlExpr whereCondition = null)
    {
        var incomingEntity = ctx.GetIncomingEntity(transformation);
        if (incomingEntity == null)
        {
            throw new InvalidOperationException(NoIncomingEntityMessage);
        }

        var (sourceModelName, sourceKind) = ResolveSourceModelInfo(transformation, ctx);

        // A null model name falls back to the fallback table name, so the FROM clause always has a
        // table to reference.
        var tableRef = CreateTableRef(sourceModelName ?? FallbackTableName, sourceKind, ctx);

        var fromClause = Sql.FromClause(true, new[] { tableRef });

        return EtlSourceDataCteBuilder.BuildSourceDataCte(ctx, transformation, fromClause, aliasWithInputColumnNames,
            additionalCols, incomingEntity, whereCondition, null, null);
    }

    protected static IntermediateQueryForDbt CreateErrorOutputModel(Models.Transformation transformation,
        IEtlIrToDbtContext ctx, SqlCommonTableExpression cte, IEnumerable<SqlExpr> inputColumns,
        SqlExpr redirectPredicate, Miberia.Snow.Issues.IssueName? issue, string overrideName, string group)
    {
        // The error columns are appended after the inputs as CAST(NULL AS NUMBER) columns, which
        // gives them a numeric type instead of an untyped NULL.
        List<SqlExpr> columns = [.. inputColumns, NullNumberAs(ErrorCodeColumn), NullNumberAs(ErrorColumnColumn)];

        var whereClause = Sql.WhereClause(redirectPredicate);
        // The issue is optional. Without one, the WHERE clause carries only the redirect
        // predicate.
        if (issue.HasValue)
        {
            whereClause = ctx.AddIssueToElement(whereClause, issue.Value);
        }

        var selectStatement = CreateSourceDataSelect(columns, whereClause);

        var rootStatement = Sql.WithCte(selectStatement, null, new[] { cte });

        var errorOutputMetadata = new DbtArtifactMetadata(null, null, null, null, null, null, null, null, null, null,
            null, null, false, null, null, null, true);
        // The model name comes from the context, while the override name and group come from the
        // caller.
        return new IntermediateQueryForDbt(rootStatement, ctx.GetModelName(transformation), transformation, errorOutputMetadata, overrideName, group);
    }

    /// <summary>
    /// Builds SELECT &lt;columns&gt; FROM source_data AS sd with an optional WHERE. A null where
    /// gives an unfiltered select of every source row.
    /// </summary>
    protected static SqlSelect CreateSourceDataSelect(List<SqlExpr> columns, SqlWhereClause @where)
    {
        var tableFactor = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName),
            new[] { Sql.AsCorrelationName(true, Sql.SimpleName(SourceDataAlias)) });
        var fromClause = Sql.FromClause(true, new[] { tableFactor });

        List<SqlSelectBodyClause> clauses = [fromClause];
        if (@where is not null)
        {
            clauses.Add(@where);
        }

        var selectBody = Sql.SelectBody(columns: columns.ToSeq<SqlExpr, SqlComma>(), selectBodyClauses: clauses.ToArray());

        return Sql.Select(selectBody);
    }

    /// <summary>
    /// Produces CAST(NULL AS NUMBER) AS &lt;alias&gt;, using the Snowflake NUMBER type from SfEmit.
    /// </summary>
    private static SqlExpr NullNumberAs(string alias)
    {
        var nullLiteral = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        var numberCast = Sql.ExplicitCast(nullLiteral, SfEmit.Instance.NumberType());
        var aliasedColumn = Sql.ExprAlias(numberCast, Sql.AsClause(Sql.SimpleName(alias), true));

        return aliasedColumn;
    }

    /// <summary>
    /// Works through rules in order. A phantom intermediate incoming entity comes first. If no
    /// input column is connected, the incoming model is used. One distinct column source is taken
    /// directly. With several sources, the most-downstream Intermediate is preferred, and otherwise
    /// the first source. Only input columns the context reports as connected are considered.
    /// </summary>
    protected static (string sourceModelName, ReferencedModelKind sourceModelKind) ResolveSourceModelInfo(
        Models.Transformation transformation, IEtlIrToDbtContext ctx)
    {
        var relevantInputColumns = transformation.InputColumns
            .Where(col => ctx.IsInputColumnConnected(transformation, col))
            .ToList();

        var incomingEntities = ctx.GetIncomingEntities(transformation);

        // RULE 1: PhantomIntermediate takes absolute priority
        // Decomposition fragments (e.g., transformation_3_decomposition_1) must be resolved
        // to their base transformation (e.g., transformation_3) to ensure the model is actually generated.
        var phantomIntermediateEntity = incomingEntities.FirstOrDefault(e =>
            ctx.GetReferencedModelKind(e) == ReferencedModelKind.PhantomIntermediate);

        if (phantomIntermediateEntity is not null)
        {
            // The phantom's relation name is returned with the Intermediate kind rather than
            // PhantomIntermediate, so ref() formatting treats it as an ordinary intermediate
            // model.
            var phantomName = ctx.GetSourceModelNameForRelation(phantomIntermediateEntity, transformation);
            return (phantomName, ReferencedModelKind.Intermediate);
        }

        // With no connected column, the incoming model name is used, or NOT_FOUND when the context
        // has none.
        if (relevantInputColumns.Count == 0)
        {
            return (ctx.GetIncomingDbtModelName(transformation) ?? NotFoundPlaceholder, ctx.GetIncomingModelKind(transformation));
        }

        // Distinct() here compares case-sensitively, so names that differ only in case count as
        // two sources for the Count check below. The lookup set built next ignores case.
        var distinctSources = relevantInputColumns.Select(col => ctx.GetSourceModelName(transformation, col.Name))
            .Where(name => name is not null)
            .Distinct()
            .ToList();

        // Use case-insensitive comparison for source resolution
        var distinctSourceLookup = new HashSet<string>(distinctSources.Where(s => s is not null),
            StringComparer.OrdinalIgnoreCase);

        // Zero or one source: the name is used if present, with the kind taken from the context's
        // incoming model kind.
        if (distinctSources.Count <= 1)
        {
            return (distinctSources.FirstOrDefault() ?? ctx.GetIncomingDbtModelName(transformation) ?? NotFoundPlaceholder,
                ctx.GetIncomingModelKind(transformation));
        }

        // Rule 2: prefer an Intermediate-typed source (DAG transformation output) over
        // declared Source-typed inputs.
        var intermediateMatches = incomingEntities.Where(e =>
                ctx.GetReferencedModelKind(e) == ReferencedModelKind.Intermediate &&
                distinctSourceLookup.Contains(ctx.GetSourceModelNameForRelation(e, transformation)))
            .ToList();
        // For example, with candidates A and B where B's incoming entities include A, A is marked
        // as an ancestor and B is returned. If every candidate feeds another one, all of them are
        // ancestors and the first match is used.
        if (intermediateMatches.Count > 0)
        {
            // Pick the most-downstream Intermediate: the first candidate that is not a direct
            // incoming entity of another candidate. When none qualifies, the first match wins.
            var candidateNames = new HashSet<string>(
                intermediateMatches.Select(i => i.Name),
                StringComparer.OrdinalIgnoreCase);
            var ancestorsOfOthers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var match in intermediateMatches)
            {
                foreach (var incoming in ctx.GetIncomingEntities(match))
                {
                    if (candidateNames.Contains(incoming.Name))
                    {
                        ancestorsOfOthers.Add(incoming.Name);
                    }
                }
            }

            var intermediateDominator = intermediateMatches.FirstOrDefault(i => !ancestorsOfOthers.Contains(i.Name))
                ?? intermediateMatches[0];
            return (ctx.GetSourceModelNameForRelation(intermediateDominator, transformation), ReferencedModelKind.Intermediate);
        }

        // When no Intermediate entity maps to one of the sources, the first distinct source in
        // input-column order wins, with the incoming model kind.
        return (distinctSources.First(), ctx.GetIncomingModelKind(transformation));
    }

    /// <summary>
    /// Single source of truth for rewriting table references in a SqlQuery.
    /// Applies the rewrite via ReplaceSearcher and returns the set of identified sources.
    /// </summary>
    protected virtual (AstSourceBuilder querySourceBuilder, IReadOnlySet<string> IdentifiedSources)
        ReplaceTableReferences(
            AstSourceBuilder querySourceBuilder,
            Func<string, string> tableNamePreprocessFunction)
    {
        // The default rewrite: no excluded names, no column-qualifier rewrite, table options from
        // GetTableOptions, and the lowerable-factor flag discarded.
        var (source, identified, _) = RewriteTableReferences(
            querySourceBuilder,
            tableNamePreprocessFunction,
            GetTableOptions);
        return (source, identified);
    }

    /// <summary>
    /// Rewrites table references into <c>source()</c> calls. Factors whose name is
    /// in <paramref name="excludedNames"/> (for example embedded placeholders) are lowered through
    /// <paramref name="buildSourceForExcludedName"/> or left as they are. Returns
    /// <c>HasLowerableFactors</c> when a factor with a placeholder schema qualifier was kept.
    /// </summary>
    internal static (AstSourceBuilder querySourceBuilder, IReadOnlySet<string> IdentifiedSources, bool HasLowerableFactors)
        RewriteTableReferences(
            AstSourceBuilder querySourceBuilder,
            Func<string, string> tableNamePreprocessFunction,
            Func<SqlTableOrQueryFactor, string, ISqlTableFactorOption[]> getTableOptions,
            IReadOnlySet<string> excludedNames = null,
            bool rewriteRedundantColumnQualifiers = false,
            Func<SqlTableOrQueryFactor, string, SqlTableFunctionFactor> buildSourceForExcludedName = null,
            System.Func<string, string> sourceOriginResolver = null)
    {
        // namesToAvoid holds CTE names collected by the WITH spec, and factors with those names
        // are left alone. identifiedSources ignores case, so the first spelling seen wins. For
        // example, "Orders" followed by "ORDERS" both render as 'Orders' and leave one entry in
        // the set.
        var namesToAvoid = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var identifiedSources = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var hasLowerableFactors = false;
        var rewrittenAliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        ReplaceSearcher replaceSearcher = new();
        replaceSearcher.Spec = RSpec<ReplaceState>.New<SqlTableOrQueryFactor, SqlTableFactor>((SqlTableOrQueryFactor tblOrQuery) =>
        {
            var simpleName = tblOrQuery.TableOrQuery.GetName(NameFormat.Simple);

            // Blank names and names of WITH queries are returned unchanged, so CTE references are
            // never turned into source() calls.
            if (string.IsNullOrWhiteSpace(simpleName) || namesToAvoid.Contains(simpleName))
            {
                return tblOrQuery;
            }

            // A DUAL reference in any letter case becomes a plain DUAL factor that keeps the
            // original options. It is not turned into a source() call and not added to
            // identifiedSources.
            if (IsOracleDummyTable(simpleName))
            {
                return Sql.TableOrQueryFactor(Sql.SimpleName(FallbackTableName), tblOrQuery.Options);
            }

            // Excluded names are lowered only when a builder is supplied and returns a factor. The
            // lowered factor takes its options from getTableOptions, and any other case keeps the
            // factor as it was.
            if (excludedNames is not null && excludedNames.Contains(simpleName))
            {
                var lowered = buildSourceForExcludedName?.Invoke(tblOrQuery, simpleName);
                if (lowered is null)
                {
                    return tblOrQuery;
                }

                var loweredOptions = getTableOptions(tblOrQuery, simpleName);
                return lowered.Copy(null, loweredOptions);
            }

            // A factor qualified by a placeholder is kept verbatim. The returned flag tells the
            // caller that such factors still need lowering.
            if (excludedNames is not null && HasPlaceholderSchemaQualifier(tblOrQuery, simpleName, excludedNames))
            {
                hasLowerableFactors = true;
                return tblOrQuery;
            }

            // The preprocess function runs before deduplication, so two different table spellings
            // that preprocess to the same name share one source entry.
            var sourceName = tableNamePreprocessFunction(simpleName);

            if (identifiedSources.TryGetValue(sourceName, out var existingSourceName))
            {
                sourceName = existingSourceName;
            }
            else
            {
                identifiedSources.Add(sourceName);
            }

            // The original simple name, not the preprocessed one, is recorded, because later
            // column-qualifier rewriting matches the qualifiers as written in the query.
            rewrittenAliases.Add(simpleName);
            var sourceOrigin = sourceOriginResolver?.Invoke(sourceName);
            // Quotes are stripped from the source name. When StripQuotes returns null, the
            // unstripped name is used, and a null resolved origin falls back to raw inside
            // CreateSourceCall.
            var newFactor = CreateSourceCall(EtlIdentifierQuoting.StripQuotes(sourceName) ?? sourceName, sourceOrigin: sourceOrigin);
            var options = getTableOptions(tblOrQuery, simpleName);

            // The new factor keeps the options (alias, hints) of the original factor
            return newFactor.Copy(null, options);
        }) | RSpec<ReplaceState>.New((SqlWithCte withCte) =>
        {
            foreach (var cte in withCte.CTEs.OfType<SqlCommonTableExpression>())
            {
                // Only common table expressions are collected, and their unquoted names are
                // compared case-insensitively against simple table names.
                namesToAvoid.Add(cte.QueryName.GetName(NameFormat.Unquoted));
            }
        });

        var compound = querySourceBuilder.Root;
        // Execute replaces through the ref argument, so the new root has to be stored back into
        // the builder.
        replaceSearcher.Execute(ref compound);
        querySourceBuilder.Root = compound;
        // The qualifier rewrite runs only when the caller asks for it and at least one factor was
        // rewritten.
        if (rewriteRedundantColumnQualifiers && rewrittenAliases.Count > 0)
        {
            RewriteRedundantColumnQualifiers(querySourceBuilder, rewrittenAliases);
        }

        return (querySourceBuilder, identifiedSources, hasLowerableFactors);
    }

    private static bool IsOracleDummyTable(string simpleName)
    {
        return string.Equals(simpleName, FallbackTableName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns true when any qualifier before the last dotted part is a placeholder name, with
    /// surrounding spaces and square brackets trimmed. For example, "[PH_1].orders" with
    /// placeholder PH_1 gives true, while an unqualified "orders" gives false.
    /// </summary>
    internal static bool HasPlaceholderSchemaQualifier(
        SqlTableOrQueryFactor factor,
        string simpleName,
        IReadOnlySet<string> placeholderNames)
    {
        var fullName = factor.TableOrQuery.GetName(NameFormat.Full);
        if (string.IsNullOrWhiteSpace(fullName) ||
            string.Equals(fullName, simpleName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var parts = fullName.Split('.');
        if (parts.Length < 2)
        {
            return false;
        }

        for (var i = 0; i < parts.Length - 1; i++)
        {
            var qualifier = parts[i].Trim().Trim('[', ']');
            if (placeholderNames.Contains(qualifier))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shortens three-part column references whose middle part is a rewritten table name. For
    /// example, sch.orders.id with orders rewritten becomes orders.id. One spec handles
    /// qualified-name expressions and the other handles member-access chains. Everything else is
    /// returned unchanged.
    /// </summary>
    private static void RewriteRedundantColumnQualifiers(
        AstSourceBuilder querySourceBuilder,
        IReadOnlySet<string> rewrittenAliases)
    {
        ReplaceSearcher replaceSearcher = new();
        replaceSearcher.Spec = RSpec<ReplaceState>.New<SqlQualifiedNameExprBase, SqlExprName>((SqlQualifiedNameExprBase qualified) =>
            {
                if (qualified.GetLeftPart() is SqlQualifiedNameExprBase leftPart &&
                    leftPart.GetRightPart() is SqlExprName qualifierTable &&
                    qualified.GetRightPart() is SqlExprName columnName &&
                    rewrittenAliases.Contains(qualifierTable.GetName(NameFormat.Simple)))
                {
                    return Sql.QualifiedNameExpr(qualifierTable, columnName);
                }

                return qualified;
            }) | RSpec<ReplaceState>.New<SqlMemberAccessExpr, SqlExprName>((SqlMemberAccessExpr memberAccess) =>
            {
                // Matches only when the owner is itself a member access. Its member is the table
                // qualifier, and everything to its left is dropped.
                if (memberAccess.Owner is SqlMemberAccessExpr { Member: var qualifierTable } &&
                    rewrittenAliases.Contains(qualifierTable.GetName(NameFormat.Simple)))
                {
                    return Sql.QualifiedNameExpr(
                        Sql.SingleNameExpr(qualifierTable.GetName(NameFormat.Simple)),
                        Sql.SingleNameExpr(memberAccess.Member.GetName(NameFormat.Simple)));
                }

                return memberAccess;
            });

        var compound = querySourceBuilder.Root;
        replaceSearcher.Execute(ref compound);
        querySourceBuilder.Root = compound;
    }

    /// <summary>
    /// Adds the QUALIFY clause to each SqlSelectBody the searcher matches and returns the same
    /// builder with its root replaced.
    /// </summary>
    protected static AstSourceBuilder AddQualifyClauseToQuery(AstSourceBuilder querySourceBuilder, SqlExpr qualifyCondition)
    {
        var qualifyClause = Sql.Qualify(qualifyCondition);
        ReplaceSearcher replaceSearcher = new();
        replaceSearcher.Spec = RSpec<ReplaceState>.New((SqlSelectBody select) =>
        {
            // The existing clauses are copied into a builder, so the select body is rebuilt
            // through Copy rather than edited in place.
            var existingClausesBuilder = new Sequence.Builder<SqlSelectBodyClause>(select.SelectBodyClauses);
            AddOrInsertQualifyClause(existingClausesBuilder, qualifyClause);
            return select.Copy(
                selectBodyClauses: existingClausesBuilder.ToSequence()
            );
        });
        var compound = querySourceBuilder.Root;
        replaceSearcher.Execute(ref compound);
        querySourceBuilder.Root = compound;

        return querySourceBuilder;
    }

    /// <summary>
    /// QUALIFY goes just before the last ORDER BY clause, or at the end when there is none. For
    /// example, [FROM, WHERE, ORDER BY] becomes [FROM, WHERE, QUALIFY, ORDER BY].
    /// </summary>
    private static void AddOrInsertQualifyClause(Sequence.Builder<SqlSelectBodyClause> existingClausesBuilder,
        SqlQualify qualifyClause)
    {
        var orderByClause = existingClausesBuilder.LastOrDefault(compound => compound is SqlOrderBy);
        if (orderByClause is not null)
        {
            var lastOrderByClauseIndex = existingClausesBuilder.IndexOf(orderByClause);
            existingClausesBuilder.Insert(lastOrderByClauseIndex, qualifyClause);
        }
        else
        {
            existingClausesBuilder.Add(qualifyClause);
        }
    }

    /// <summary>
    /// Returns the options for a table factor. Override to customize options like WITH (NOLOCK).
    /// </summary>
    protected internal virtual ISqlTableFactorOption[] GetTableOptions(SqlTableOrQueryFactor tblOrQuery, string simpleName)
    {
        // By default the factor keeps its own options unchanged. RewriteTableReferences applies
        // whatever this returns to the new source() factor.
        return tblOrQuery.Options.ToArray();
    }

    /// <summary>
    /// Produces SELECT * FROM DUAL with the issue attached. The original SQL is added above the
    /// query as line comments, one per line.
    /// </summary>
    protected SqlSelect CreateReplacementForUnsupportedSqlStatement(string sqlCode, IEtlIrToDbtContext etlIrToDbtContext,
        string sourceLanguageName, IssueName issueName)
    {
        // Minimal select with comments containing the sql code for human review
        var selectStatement = Sql.Select(
            Sql.SelectBody(
                columns: new[] { Sql.SingleNameExpr("*") },
                selectBodyClauses: new SqlSelectBodyClause[] { Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(FallbackTableName)) }) }
            ));
        selectStatement = etlIrToDbtContext.AddIssueToElement(selectStatement, issueName, sourceLanguageName);
        selectStatement = selectStatement.ApplyToComments(above =>
        {
            // The code is split on CRLF, CR and LF. StringSplitOptions.None keeps blank lines, so
            // each one becomes an empty comment line and the layout is preserved.
            var lines = sqlCode.Split(["\r\n", "\r", "\n"], StringSplitOptions.None);
            foreach (var line in lines)
            {
                above.Add(Sql.LineComment(line));
            }
        });

        return selectStatement;
    }

    public string GetModelQueryString(ICompound query, IEtlIrToDbtContext ctx, IDecorated decorated = null)
    {
        var stringWriter = new StringWriter();
        var options = PrinterOptionsForGeneratedModels;
        // The lowering result decides which placeholder pass runs on the text. When a decorated
        // AstSourceBuilder is passed, its source is given to the printer as well.
        var loweredStructurally = DbtStructuralPlaceholderLowerer.TryLower(query, out var structurallyLowered);
        SqlPrettyPrinter.Instance.Print(structurallyLowered, stringWriter, options, (decorated as AstSourceBuilder)?.ToSource());
        stringWriter.Flush();

        return ReplacePlaceholders(ctx, stringWriter, loweredStructurally);
    }

    public string GetModelQueryString(AstSourceBuilder queryAstSourceBuilder, IEtlIrToDbtContext ctx)
    {
        var stringWriter = new StringWriter();
        var options = PrinterOptionsForGeneratedModels;
        // This overload writes the lowered tree back into the caller's builder before printing, so
        // the builder keeps the lowered root afterward.
        var loweredStructurally = DbtStructuralPlaceholderLowerer.TryLower(queryAstSourceBuilder.Root, out var structurallyLowered);
        queryAstSourceBuilder.Root = (Compound)structurallyLowered;
        SqlPrettyPrinter.Instance.Print(queryAstSourceBuilder.ToSource(), stringWriter, options);
        stringWriter.Flush();

        return ReplacePlaceholders(ctx, stringWriter, loweredStructurally);
    }

    /// <summary>
    /// When structural lowering succeeded, only the expression placeholders remain, so only those
    /// are replaced. Otherwise the full placeholder replacement runs on the printed text.
    /// </summary>
    private string ReplacePlaceholders(IEtlIrToDbtContext ctx, StringWriter writer, bool loweredStructurally)
    {
        // A structurally lowered tree holds only expression placeholders, so only those are replaced.
        return (loweredStructurally
            ? DbtSqlFormatter.ReplaceExpressionPlaceholders(writer.ToString(), ctx.Logger)
            : DbtSqlFormatter.ReplacePlaceholders(writer.ToString(), ctx.Logger));
    }

    /// <summary>
    /// Never lets an exception from the context's translation escape. It logs the error and returns
    /// the context's default expression for the unconverted text.
    /// </summary>
    protected static SqlExpr TranslateExpression(string expression, IEtlIrToDbtContext context,
        IEnumerable<Column> currentColumns = null, IEnumerable<EtlVariableReference> variableReferences = null,
        Dictionary<string, string> idsToQualify = null, Dictionary<string, string> idResolutions = null,
        Column targetColumn = null)
    {
        try
        {
            return context.TranslateExpression(expression,
                currentColumns: currentColumns,
                idsToQualify: idsToQualify,
                variableReferences: variableReferences,
                idResolutions: idResolutions,
                targetColumn: targetColumn);
        }
        catch (Exception e)
        {
            context.Logger.LogError(e, "Exception while translating expression: {Expression}. Error: {Message}", expression, e.Message);
            return context.GetDefaultExpressionForNonConvertedExpression(expression);
        }
    }

    /// <summary>
    /// Returns the source model of the first input column that has one, in list order. An empty
    /// list, or columns with no source, give null.
    /// </summary>
    protected static string GetSourceModelName(IEtlIrToDbtContext ctx, List<Column> inputColumns, Models.Transformation transformation)
    {
        return inputColumns
            .Select(col => ctx.GetSourceModelName(transformation, col.Name))
            .FirstOrDefault(result => result is not null);
    }

    protected static SqlFromClause CreateSimpleFromClause(string sourceEntityModelName,
        Models.Transformation sourceEntity, IEtlIrToDbtContext ctx, string alias = null)
    {
        // The model kind comes from the source entity itself, and it decides how CreateTableRef
        // formats the ref() name.
        var sourceModelKind = ctx.GetReferencedModelKind(sourceEntity);
        var tableRef = CreateTableRef(sourceEntityModelName, sourceModelKind, ctx, alias);

        return Sql.FromClause(true, new[] { tableRef });
    }

    /// <summary>Returns true if any other Source in the same DAG reads the same physical table under a different connection.</summary>
    protected static bool HasConnectionCollision(Models.Source source, IEtlIrToDbtContext ctx)
    {
        // The table name falls back to the Source's Name. A context without a DAG pipeline or node
        // list reports no collision.
        var tableName = source.TableName ?? source.Name;
        var dagNodes = ctx.DagPipeline?.Nodes;
        if (dagNodes == null)
        {
            return false;
        }

        // For example, two Sources reading "CUSTOMERS" through connections "crm" and "erp"
        // collide, while two reading it through the same connection do not. The source itself is
        // skipped by reference, and all comparisons ignore case.
        return dagNodes
            .Select(n => n.Element)
            .OfType<Models.Source>()
            .Any(other => !ReferenceEquals(other, source)
                && string.Equals(other.TableName ?? other.Name, tableName, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(other.ConnectionName, source.ConnectionName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Resolves the source()/source.* group for a Source, distinguishing connectors that share a physical table.</summary>
    protected static string ResolveDbtSourceGroup(Models.Source source, IEtlIrToDbtContext ctx)
    {
        // Without a collision there is no distinct group, so null is returned.
        if (!HasConnectionCollision(source, ctx))
        {
            return null;
        }

        // The group name comes from the connection name when it is not blank, then the Source
        // name, then the table name. The result is "raw_" plus the sanitized value, or "raw_" plus
        // the sanitized empty string when all three are missing.
        var raw = !string.IsNullOrWhiteSpace(source.ConnectionName) ? source.ConnectionName : source.Name ?? source.TableName;
        return "raw_" + EtlNameUtilities.SanitizeIdentifier(raw ?? string.Empty, isField: true);
    }

    /// <summary>
    /// FROM-clause builder for tables that share one source origin (defaults to raw).
    /// </summary>
    protected static SqlFromClause CreateFromClause(IEnumerable<(string sourceName, string aliasName)> tableReferences,
        bool useDbtSourceCalls = true, string sourceOrigin = null)
    {
        // Every table gets the same origin, which defaults to raw.
        var origin = sourceOrigin ?? RawSourceOrigin;
        return CreateFromClause(tableReferences.Select(table => (table.sourceName, table.aliasName, origin)), useDbtSourceCalls);
    }

    /// <summary>
    /// FROM-clause builder with a per-table source origin. Each table is rendered as a dbt
    /// <c>source(origin, name)</c> call aliased by its alias or name when
    /// <paramref name="useDbtSourceCalls"/> is true, or as a simple table factor otherwise.
    /// </summary>
    protected static SqlFromClause CreateFromClause(IEnumerable<(string sourceName, string aliasName, string sourceOrigin)> tableReferences,
        bool useDbtSourceCalls = true)
    {
        // With dbt source calls, the alias defaults to the source name. For example, ("orders",
        // null, "landing") gives source('landing', 'orders') AS orders. Without them, a plain
        // table factor gets an AS alias only when one is given.
        SqlFromElement[] fromElements = tableReferences.Select(SqlTableFactor (table) =>
        {
            if (useDbtSourceCalls)
            {
                return CreateSourceCall(table.sourceName, table.aliasName ?? table.sourceName,
                    table.sourceOrigin ?? RawSourceOrigin);
            }

            ISqlTableFactorOption[] options = table.aliasName is null
                ? []
                : [Sql.AsCorrelationName(true, Sql.SimpleName(table.aliasName))];
            return Sql.TableOrQueryFactor(Sql.SimpleName(table.sourceName), options);
        }).ToArray();

        return Sql.FromClause(true, fromElements);
    }

    /// <summary>
    /// Builds an AST condition for lookup condition pairs.
    /// Supports =, !=, &lt;&gt;, &gt;, &gt;=, &lt; and &lt;= operators.
    /// </summary>
    protected static SqlExpr BuildWhereCondition(IReadOnlyList<Condition> conditions)
    {
        // An empty list yields null, so callers can skip the WHERE clause.
        if (conditions.Count == 0)
        {
            return null;
        }

        SqlExpr result = null;

        foreach (var cond in conditions)
        {
            // Both operands are used verbatim as single names, without translation or
            // qualification.
            var left = Sql.SingleNameExpr(cond.Left);
            var right = Sql.SingleNameExpr(cond.Right);

            // "!=" and "<>" map to different node kinds, so the operator is kept as written. Any
            // other operator throws ArgumentOutOfRangeException.
            SqlExpr expr = cond.Operator switch
            {
                "=" => Sql.Eql(left, right),
                "!=" => Sql.NotEq(left, right),
                "<>" => Sql.Different(left, right),
                ">" => Sql.Gt(left, right),
                ">=" => Sql.GtEq(left, right),
                "<" => Sql.Lt(left, right),
                "<=" => Sql.LtEq(left, right),
                _ => throw new ArgumentOutOfRangeException(nameof(cond.Operator), cond.Operator,
                    "Unsupported lookup condition operator")
            };

            // Conditions are joined with AND from left to right, giving ((c1 AND c2) AND c3) for
            // three conditions.
            result = result is null ? expr : Sql.And(result, expr);
        }

        return result;
    }

    // ──────── EWI (Error, Warning, Info) Reporting Helpers ────────

    /// <summary>
    /// Registers known EWI messages that arise from query-based conversions.
    /// </summary>
    protected static void ReportEwisInQueryConversion(
        Models.Transformation transformation,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<(IssueName Issue, object[] Params)> ewis)
    {
        // Each issue is registered against the transformation's Id with its own parameters. An
        // empty list registers nothing.
        foreach (var (issue, parameters) in ewis)
        {
            ctx.AssessmentReportsServiceForContainer.RegisterEwi(transformation.Id, issue, parameters);
        }
    }

    /// <summary>
    /// Creates an EQUAL_NULL(left, right) expression for comparing two nullable columns.
    /// EQUAL_NULL is a Snowflake built-in that handles NULL-safe equality comparison.
    /// </summary>
    protected static SqlExpr CreateEqualNullConditionExpr(
        SqlQualifiedNameExpr leftColumn,
        SqlQualifiedNameExpr rightColumn)
    {
        // The two columns are passed in the given order as the function's only arguments.
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(leftColumn),
            Sql.Argument(rightColumn)
        };

        return Sql.FunctionExpr(
            Sql.SingleNameExpr("EQUAL_NULL"),
            Sql.ArgumentList(args)
        );
    }

    /// <summary>
    /// Origin, table, schema and database chosen by ResolveLookupSource. Origin, schema and
    /// database may be null depending on which rule decided.
    /// </summary>
    protected internal record LookupSourceResolution(string Origin, string Table, string Schema, string Database);
}
