/*
 * Turns a lookup transformation into a dbt macro whose body is a scalar subquery, `SELECT
 * MAX(<return column>) FROM <lookup source> WHERE <conditions>`, and returns any source,
 * staging-model and file-format artifacts it needs. Translate registers lineage for the lookup and
 * its SQL override first, then resolves the FROM element, then builds the WHERE clause and the
 * macro. The FROM element comes from one of three places: a ref() to a flat-file staging model, a
 * derived table built from the SQL override, or a source() on the lookup's table. Variable tokens
 * in the override are swapped for placeholders before parsing and turned back into Jinja
 * afterwards. Their count is carried through to detect placeholders that never got restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using SnowConvertModel = Snowflake.SnowConvert.EtlToDbt.Models;
using SnowConvert = Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// The MEF export makes this class discoverable as an element translator; the importing
    /// constructor below supplies the SQL processor.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class InfPcUnconnectedLookupTranslator : BaseEtlElementTranslator, IReusableMacroPolicy
    {
        /// <summary>
        /// This is a fake function name wrapped around input-side columns in the SQL AST, so the
        /// printer emits `__jinja_param__('in_id')`. JinjaParamRegex later rewrites that text to
        /// `{{ in_id }}`, which refers to the macro argument of the same lowercased name.
        /// </summary>
        private const string JinjaParamPlaceholder = "__jinja_param__";
        /// <summary>
        /// Every FROM element is aliased with this value, and every lookup-side column in
        /// conditions and filters is qualified with it.
        /// </summary>
        private const string LookupTableAlias = "lkp";
        /// <summary>
        /// The quadrupled braces are string.Format escapes. For origin O, table T and alias lkp,
        /// the result is `{{ source('O', 'T') }} AS lkp`.
        /// </summary>
        private const string LookupSourceFromElementTemplate = "{{{{ source('{0}', '{1}') }}}} AS {2}";

        private readonly IEtlSqlProcessor sqlProcessor;

        [ImportingConstructor]
        public InfPcUnconnectedLookupTranslator(IEtlSqlProcessor sqlProcessor)
        {
            this.sqlProcessor = sqlProcessor;
        }

        /// <summary>
        /// The translator is selected by matching this full type name against the transformation's
        /// type.
        /// </summary>
        public override string TypeNameToApplyTo => typeof(InfPcUnconnectedLookup).FullName!;

        /// <summary>
        /// No reusable macro is ever generated for this lookup kind. The translation itself already
        /// emits one macro per lookup.
        /// </summary>
        public bool ShouldGenerateReusableMacro(Transformation transformation, IEtlIrToDbtContext context,
            EtlToDbt.Services.Interfaces.IInfPcReusableTransformationTracker tracker) => false;

        /// <summary>
        /// Duplication of a reusable instance is reported for every transformation, whatever the
        /// context.
        /// </summary>
        public bool ShouldReportReusableDuplication(Transformation transformation, IEtlIrToDbtContext context,
            EtlToDbt.Services.Interfaces.IInfPcReusableTransformationTracker tracker) => true;

        public override ITranslationResult[] Translate(SnowConvertModel.Transformation transformation, IEtlIrToDbtContext ctx)
        {
            // Callers must only dispatch InfPcUnconnectedLookup instances here.
            if (transformation is not InfPcUnconnectedLookup lookup)
                throw new InvalidOperationException();

            // Lineage must be registered before the FROM element is built, because the parsed
            // override returned here is reused by ResolveLookupFrom. It is null when there is no
            // override.
            var (overrideQuery, variableTokens) = RegisterLineageForSqlOverride(lookup, ctx);

            RegisterSessionLookupOverrideLineage(sqlProcessor, lookup, ctx);

            var lookupFrom = ResolveLookupFrom(lookup, ctx, overrideQuery, variableTokens);
            // The token count lets MarkUnrestoredPlaceholders search for exactly the placeholders
            // that were created.
            return Translate(lookup, ctx, lookupFrom, variableTokens.Count);
        }

        /// <summary>
        /// Registers source-table reads and lineage for the lookup's SQL override so DBT/Snowpark DAG
        /// ordering and lineage work. Returns the override query and variable tokens for later use.
        /// When the lookup uses a flat file source, no design-time table read is registered.
        /// </summary>
        private (AstSourceBuilder overrideQuery, List<(string placeholderToken, string variableName)> variableTokens) RegisterLineageForSqlOverride(
            InfPcUnconnectedLookup lookup, IEtlIrToDbtContext ctx)
        {
            // The lookup's lineage id is passed as the implicit lineage context, so table reads in
            // the override are attributed to this lookup.
            var lookupLineageId = ctx.GetLineageIdForTransformation(lookup);
            // Flat-file lookups have no database table to read at design time.
            if (lookup.FlatFileSource == null)
            {
                InfPcLookupLineageHelper.RegisterDesignTimeTableRead(
                    sqlProcessor, lookup.Source, ctx.CurrentFileName, lookupLineageId);
            }

            // With no override, the caller gets a null query and an empty token list, so no
            // placeholders need restoring or checking.
            if (string.IsNullOrWhiteSpace(lookup.SqlOverride))
                return (null, new List<(string, string)>());

            // Variable tokens are replaced by placeholders so the override can be parsed as SQL.
            // The token list is returned so the placeholders can later be mapped back to Jinja.
            var (strippedOverride, variableTokens) = SqlPlaceholderUtils.SubstituteVariableTokens(lookup.SqlOverride);
            var placeholderMapping = SqlPlaceholderUtils.BuildPlaceholderMapping(variableTokens);
            // Issues reported by the processor are discarded here; only the transformed query is
            // kept.
            var (transformedOverride, _) = sqlProcessor.TransformSqlQuery(strippedOverride, ctx.CurrentFileName, implicitLineageContext: lookupLineageId, etlVariablePlaceholderMapping: placeholderMapping);
            return (transformedOverride, variableTokens);
        }

        /// <summary>
        /// Holds the SQL text placed after FROM and the dbt source entries that text depends on.
        /// </summary>
        private readonly record struct LookupFrom(
            string FromElement,
            IReadOnlyList<DbtSourceEntry> Sources)
        {
            /// <summary>
            /// Used when the lookup has no flat file, no override and no Source. The macro's FROM
            /// then carries empty text.
            /// </summary>
            public static readonly LookupFrom Empty = new(string.Empty, Array.Empty<DbtSourceEntry>());
        }

        private LookupFrom ResolveLookupFrom(
            InfPcUnconnectedLookup lookup,
            IEtlIrToDbtContext ctx,
            AstSourceBuilder overrideQuery,
            IReadOnlyList<(string placeholderToken, string variableName)> variableTokens)
        {
            // Flat-file source (no SQL override): the LKP source is a staging
            // model over the flat file.
            if (lookup.FlatFileSource != null && string.IsNullOrWhiteSpace(lookup.SqlOverride))
            {
                // The literal "lkp" alias here matches LookupTableAlias.
                var stagingModelName = DbtFlatFileStagingModel.FormatModelName(lookup.FlatFileSource.Name);
                return new LookupFrom("{{ ref('" + stagingModelName + "') }} AS lkp", Array.Empty<DbtSourceEntry>());
            }

            // An override takes precedence over Source, and also over a flat file, since the
            // branch above requires the override to be blank.
            var sqlOverride = lookup.SqlOverride;
            if (!string.IsNullOrWhiteSpace(sqlOverride))
                return ResolveOverrideLookupFrom(lookup, sqlOverride, ctx, overrideQuery, variableTokens);

            if (!string.IsNullOrWhiteSpace(lookup.Source))
            {
                // When no dbt source is resolved, RawSourceOrigin is used as the source name. A
                // matching source entry is emitted so the source() call resolves.
                var (source, table, database, schema) = ResolveLookupSource(ctx, lookup);
                var origin = source ?? RawSourceOrigin;
                var fromElement = string.Format(LookupSourceFromElementTemplate, origin, table, LookupTableAlias);
                var sources = new[] { new DbtSourceEntry(table, origin, schema, database) };
                return new LookupFrom(fromElement, sources);
            }

            return LookupFrom.Empty;
        }

        private LookupFrom ResolveOverrideLookupFrom(
            InfPcUnconnectedLookup lookup,
            string sqlOverride,
            IEtlIrToDbtContext ctx,
            AstSourceBuilder overrideQuery,
            IReadOnlyList<(string placeholderToken, string variableName)> variableTokens)
        {
            // Only a successfully parsed override gets table-read extraction; otherwise control
            // drops to the string fallback.
            if (overrideQuery?.Root != null)
            {
                // Collect table reads and build a DbtSourceEntry for each one
                var (processedOverride, tableReads) = ReplaceTableReferences(overrideQuery, name => name);
                // A parsed SELECT is printed in preference to the whole builder. The builder is
                // printed only when no SELECT can be extracted.
                var parsedSelect = ExtractSelectFromQuery(processedOverride);
                var requiredSources = tableReads.Where(name => !string.IsNullOrWhiteSpace(name))
                    .Select(name => new DbtSourceEntry(name, RawSourceOrigin)).ToList();

                if (parsedSelect != null)
                {
                    var templateQueryString = RestoreVariableTokens(
                        GetModelQueryString(parsedSelect, ctx),
                        variableTokens, lookup, ctx);
                    // The rendered query becomes a derived table aliased lkp, so conditions and
                    // filters can refer to lkp columns.
                    var fromElement = "(\n" + templateQueryString + "\n) AS lkp";
                    return new LookupFrom(fromElement, requiredSources);
                }

                var templateQueryStringFromBuilder = RestoreVariableTokens(
                    GetModelQueryString(processedOverride, ctx),
                    variableTokens, lookup, ctx);
                // If the builder prints nothing, the raw-string fallback below is used instead.
                if (!string.IsNullOrWhiteSpace(templateQueryStringFromBuilder))
                {
                    var fromElement = "(\n" + templateQueryStringFromBuilder + "\n) AS lkp";
                    return new LookupFrom(fromElement, requiredSources);
                }
            }

            // Fallback: raw string-based substitution without table-read extraction
            var (strippedQuery, variableTokensFallback) = SqlPlaceholderUtils.SubstituteVariableTokens(sqlOverride.Trim());
            var templateQuery = RestoreVariableTokens(strippedQuery, variableTokensFallback, lookup, ctx);
            var resultFromElement = "(\n" + templateQuery + "\n) AS lkp";
            return new LookupFrom(resultFromElement, Array.Empty<DbtSourceEntry>());
        }

        /// <summary>
        /// Restores variable tokens by substituting placeholders back to Jinja templates.
        /// Removes NORVEVEX comments before substitution.
        /// </summary>
        private static string RestoreVariableTokens(
            string renderedSql,
            IReadOnlyList<(string placeholderToken, string variableName)> variableTokens,
            InfPcUnconnectedLookup lookup,
            IEtlIrToDbtContext ctx)
        {
            // With no tokens, no placeholder comments or placeholders exist to replace.
            if (variableTokens.Count == 0)
                return renderedSql;

            var withoutComments = SqlPlaceholderUtils.RemovePlaceholderNorvevexComments(renderedSql, variableTokens.Count);
            // Contexts that do not implement IContextWithVariables yield null definitions. In that
            // case ApplyScopedMappingKeys does nothing.
            var variableDefinitions = (ctx as IContextWithVariables)?.AllDefinitions;
            var placeholderJinjaMap = SqlPlaceholderUtils.BuildPlaceholderJinjaMap(variableTokens, variableDefinitions, ctx.CurrentContextName);
            // Scoped mapping variables overwrite the default Jinja rendering for their
            // placeholders. This has to happen before the map is applied.
            ApplyScopedMappingKeys(placeholderJinjaMap, variableTokens, variableDefinitions, lookup, ctx.CurrentContextName);
            return SqlPlaceholderUtils.ApplyPlaceholderJinjaMap(withoutComments, placeholderJinjaMap);
        }

        private static void ApplyScopedMappingKeys(
            Dictionary<string, string> placeholderJinja,
            IReadOnlyList<(string placeholderToken, string variableName)> variableTokens,
            IReadOnlyList<EtlToDbt.Variables.EtlVariableDefinition> variableDefinitions,
            InfPcUnconnectedLookup lookup,
            string currentContextName)
        {
            // The overrides apply only to reusable lookups or lookups with a declaring folder, and
            // only when definitions exist.
            if (variableDefinitions == null || (!lookup.IsReusable && string.IsNullOrEmpty(lookup.DeclaringFolderName))) return;
            for (int tokenIndex = 0; tokenIndex < variableTokens.Count; tokenIndex++)
            {
                var varName = variableTokens[tokenIndex].variableName;
                // Names match case-insensitively, and only the first scoped definition with that
                // name is used.
                var definition = variableDefinitions.FirstOrDefault(definition =>
                    string.Equals(definition.Name, varName, StringComparison.OrdinalIgnoreCase) &&
                    EtlToDbt.Variables.EtlVariableDefinition.IsScopedMappingVariable(definition, currentContextName));
                if (definition != null)
                {
                    // The key is rebuilt from the token's position. For example, the token at
                    // index 2 maps to SCPLACEHOLDER2VAR, replacing whatever value
                    // BuildPlaceholderJinjaMap stored under that key.
                    var placeholderToken = $"SCPLACEHOLDER{tokenIndex}VAR";
                    placeholderJinja[placeholderToken] = SqlPlaceholderUtils.RenderVariableToken(definition.Name, variableDefinitions, currentContextName);
                }
            }
        }

        /// <summary>
        /// Extracts a SqlSelect from a query builder (returns null if not parseable as SELECT).
        /// </summary>
        private static SqlSelect ExtractSelectFromQuery(AstSourceBuilder query)
        {
            // Returns null when the query is not a SELECT; the caller then prints the whole
            // builder.
            return InfPcLookupQueryPlan.ExtractSelect(query);
        }

        private ITranslationResult[] Translate(InfPcUnconnectedLookup transformation, IEtlIrToDbtContext ctx, LookupFrom lookupFrom, int placeholderCount)
        {
            // These case-insensitive sets decide which side of each condition is an input
            // parameter and which side is a lookup column.
            var inputPortNames = transformation.InputColumns.Select(c => c.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
            var lookupColumnNames = transformation.LookupColumns.Select(c => c.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
            // Macro arguments are lowercased to match the lowercased names inside the Jinja
            // params.
            var requiredInputs = transformation.InputColumns.Select(input => input.Name.ToLower());

            // The result is null when there are no conditions, so no WHERE clause is printed
            // unless a filter or issue adds one.
            SqlExpr where = BuildWhereWithJinjaParams(transformation.Conditions, inputPortNames, lookupColumnNames);

            // When some conditions are unsupported, the issue is attached to the WHERE expression.
            // An otherwise empty WHERE therefore still carries the marker, as `WHERE TRUE`.
            if (transformation.HasUnsupportedConditions)
            {
                // Ensure WHERE exists for the FIXME placeholder; use TRUE when no conditions were built
                where ??= Sql.LiteralExpr(Sql.Literal(true));
                where = ctx.AddIssueToElement(where, IssueName.LookupConditionUnsupported);
            }

            // Add lookup filter to WHERE clause if specified
            if (where != null || !string.IsNullOrWhiteSpace(transformation.Filter))
            {
                where = AddFilterToWhereClause(transformation, ctx, where);
            }

            var whereClause = string.Empty;
            if (where != null)
            {
                // The printed clause is rewritten textually. For example, `WHERE lkp.ID =
                // __jinja_param__('in_id')` becomes `WHERE lkp.ID = {{ in_id }}`.
                whereClause = DbtSqlFormatter.PrintAstFragment(Sql.WhereClause(where));
                whereClause = JinjaParamRegex.Replace(whereClause, "{{ $1 }}");
            }
            // MAX collapses any number of matching rows to a single value, which is NULL when none
            // match. That lets the macro be used as a scalar expression.
            var unconnectedLookupClause =
$@"(
    SELECT MAX({transformation.ReturnColumn.Name})
    FROM {lookupFrom.FromElement}
    {whereClause}
)";
            // If any created placeholder survived restoration, the macro body gets a warning
            // comment prepended and an error is logged.
            unconnectedLookupClause = MarkUnrestoredPlaceholders(transformation, ctx, unconnectedLookupClause, placeholderCount);

            // The macro name and its argument names are lowercased. PackageName is the lookup's
            // declaring folder.
            var macro = new DbtMacro(transformation.Name.ToLower(), requiredInputs, unconnectedLookupClause)
            { PackageName = transformation.DeclaringFolderName };
            var results = new List<ITranslationResult>();
            // Source entries are placed before the macro they support.
            results.AddRange(lookupFrom.Sources);
            results.Add(macro);

            // Flat-file source: emit the staging model and its file format.
            if (transformation.FlatFileSource != null && string.IsNullOrWhiteSpace(transformation.SqlOverride))
            {
                var (stagingModel, fileFormat) = InfPcFlatFileSourceTranslator.BuildFlatFileStagingModel(
                    transformation.FlatFileSource, ctx);
                if (stagingModel != null) results.Add(stagingModel);
                if (fileFormat != null) results.Add(fileFormat);
            }

            return results.ToArray();
        }

        private static string MarkUnrestoredPlaceholders(InfPcUnconnectedLookup transformation, IEtlIrToDbtContext ctx, string template, int placeholderCount)
        {
            // Only placeholders numbered below placeholderCount are searched for. A count of zero
            // is passed when no tokens were substituted.
            if (!SqlPlaceholderUtils.ContainsCreatedPlaceholder(template, placeholderCount))
                return template;

            ctx.Logger.LogError(
                "Unconnected lookup {LookupName} has an unrestored variable placeholder in its SQL",
                transformation.Name);
            var warning = ctx.CreateEwiCommentString(IssueName.UnresolvedVariablePlaceholder, args: new object[] { transformation.Name });
            // Besides the inline comment, the issue is recorded in the assessment report against
            // the transformation id.
            ctx.AssessmentReportsServiceForContainer.RegisterEwi(
                transformation.Id,
                IssueName.UnresolvedVariablePlaceholder,
                transformation.Name);
            return warning + "\n" + template;
        }

        private static SqlExpr BuildWhereWithJinjaParams(
            IReadOnlyList<Condition> conditions,
            HashSet<string> inputPortNames,
            HashSet<string> lookupColumnNames)
        {
            // Returning null rather than TRUE lets Translate omit the WHERE clause entirely.
            if (conditions.Count == 0)
                return null;

            SqlExpr result = null;

            foreach (var condition in conditions)
            {
                // Input-side condition ports reference concrete input columns directly.
                // Only use __jinja_param__ when the name is NOT one of this lookup's columns.
                var leftIsInput = inputPortNames.Contains(condition.Left) && !lookupColumnNames.Contains(condition.Left);
                var rightIsInput = inputPortNames.Contains(condition.Right) && !lookupColumnNames.Contains(condition.Right);

                // If neither is an input column but right is an input column (RULE lookup pattern:
                // lkp_col = upstream_input_column), treat as input param
                if (!leftIsInput && !rightIsInput && inputPortNames.Contains(condition.Right))
                    rightIsInput = true;

                // Build left expression
                var left = leftIsInput
                    ? BuildJinjaParamExpr(condition.Left)
                    : Sql.QualifiedNameExpr(Sql.SingleNameExpr(LookupTableAlias), Sql.SingleNameExpr(condition.Left));

                // Build right expression
                var right = rightIsInput
                    ? BuildJinjaParamExpr(condition.Right)
                    : Sql.QualifiedNameExpr(Sql.SingleNameExpr(LookupTableAlias), Sql.SingleNameExpr(condition.Right));

                // Build comparison expression using generator methods
                SqlExpr comparison = condition.Operator switch
                {
                    "=" => Sql.Eql(left, right),
                    "!=" => Sql.NotEq(left, right),
                    "<>" => Sql.Different(left, right),
                    ">" => Sql.Gt(left, right),
                    ">=" => Sql.GtEq(left, right),
                    "<" => Sql.Lt(left, right),
                    "<=" => Sql.LtEq(left, right),
                    _ => throw new ArgumentOutOfRangeException(nameof(condition.Operator), condition.Operator, "Unsupported lookup condition operator")
                };

                // Conditions are folded left with AND, so c1, c2 and c3 produce ((c1 AND c2) AND
                // c3).
                result = result == null ? comparison : Sql.And(result, comparison);
            }

            return result;
        }

        private static SqlExpr BuildJinjaParamExpr(string columnName)
        {
            var funcName = Sql.SingleNameExpr(JinjaParamPlaceholder);
            // The column name is lowercased and passed as a string literal, which is the quoted
            // form JinjaParamRegex expects.
            var argument = Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(Sql.LiteralExpr(Sql.Literal(columnName.ToLower()))) });
            return Sql.FunctionExpr(funcName, argument);
        }

        /// <summary>
        /// The regex captures the text between the single quotes, so it matches only names that
        /// contain no single quote.
        /// </summary>
        private static readonly Regex JinjaParamRegex = new(Regex.Escape(JinjaParamPlaceholder) + "\\('([^']*)'\\)", RegexOptions.Compiled);

        /// <summary>
        /// Translates and adds the lookup transformation's filter condition to the WHERE clause.
        /// The filter condition is parsed as SQL through the SQL processor.
        /// If no filter is specified, returns the existing WHERE condition unchanged.
        /// If the filter cannot be parsed, adds an EWI issue and adds TRUE as a placeholder.
        /// </summary>
        private SqlExpr AddFilterToWhereClause(
            InfPcUnconnectedLookup transformation,
            IEtlIrToDbtContext ctx,
            SqlExpr whereCondition)
        {
            var filter = transformation.Filter?.Trim();
            // A null, empty or whitespace-only filter leaves the WHERE condition as it was.
            if (string.IsNullOrEmpty(filter))
            {
                return whereCondition;
            }

            var filterCondition = TryTranslateFilter(transformation, ctx, filter);

            SqlAnd and;
            if (filterCondition != null)
            {
                if (whereCondition == null) return filterCondition;
                and = Sql.And(whereCondition, filterCondition);
                return and;
            }
            else
            {
                // An untranslatable filter is replaced by TRUE (combined with TRUE when there are
                // no conditions), and the issue carries the original filter text.
                and = Sql.And(whereCondition ?? Sql.LiteralExpr(Sql.Literal(true)), Sql.LiteralExpr(Sql.Literal(true)));
                return ctx.AddIssueToElement(and, IssueName.LookupFilterUnsupported, filter);
            }
        }

        /// <summary>
        /// Attempts to translate the lookup filter string to a SQL expression
        /// using the SQL processor.
        /// Returns null if the filter cannot be parsed as valid SQL.
        /// </summary>
        private SqlExpr TryTranslateFilter(InfPcUnconnectedLookup transformation, IEtlIrToDbtContext ctx, string filter)
        {
            // The filter is parsed inside a query against Source, so a lookup without Source
            // cannot have its filter translated.
            if (string.IsNullOrWhiteSpace(transformation.Source))
            {
                return null;
            }

            // Form a valid SQL query using the string when possible, could fail for certain characters nonetheless
            var query = $"SELECT * FROM {transformation.Source}\nWHERE {filter};";
            AstSourceBuilder? filterQuery;
            IEnumerable<(IssueName issueCode, object[] args)> issues;
            try
            {
                (filterQuery, issues) = sqlProcessor.TransformSqlQuery(query, ctx.CurrentFileName, implicitLineageContext: ctx.GetLineageIdForTransformation(transformation));
            }
            catch (NotSupportedException)
            {
                // Invalid SQL, filter cannot be translated
                return null;
            }

            // Check for parsing errors
            if (issues.Any())
            {
                return null;
            }

            if (filterQuery?.Root == null)
            {
                return null;
            }

            // Extract WHERE clause from parsed query
            var whereExpr = InfPcLookupQueryPlan.ExtractWhere(filterQuery);
            if (whereExpr != null)
            {
                // Filter columns are bare names in the probe query, so they are qualified to refer
                // to the lkp derived table.
                return QualifyColumns(whereExpr, LookupTableAlias);
            }

            return null;
        }

        /// <summary>
        /// Qualifies all column references in an expression with the given table alias.
        /// </summary>
        private static SqlExpr QualifyColumns(SqlExpr expr, string alias)
        {
            switch (expr)
            {
                case ISqlSingleNameExpr nameExpr:
                    // A bare name `X` becomes `lkp.X`.
                    return Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), Sql.SingleNameExpr(nameExpr.GetName(NameFormat.Simple)));
                case SqlBinaryOperation binaryExpr:
                    // Both operands are rewritten recursively while the operator is preserved, so
                    // `A = 1 AND B > 2` becomes `lkp.A = 1 AND lkp.B > 2`.
                    return binaryExpr.Copy(QualifyColumns(binaryExpr.Left, alias), QualifyColumns(binaryExpr.Right, alias));
                case SqlParenthesizedExpr parenExpr:
                    // The inner expression is qualified, then wrapped in new parentheses.
                    return Sql.ParenthesizedExpr(new List<SqlExpr> { QualifyColumns(parenExpr.GetExpr(), alias) });
                default:
                    // Other expression kinds, such as function calls, are returned as they are, so
                    // names nested inside them stay unqualified.
                    return expr;
            }
        }
    }
}
