/*
 * Turns a Filter transformation into a named Snowflake common table expression: an inner
 * source-data CTE reads the upstream CTE, and an outer SELECT keeps the rows whose translated
 * filter condition holds. For a reusable filter with every input port connected, the condition
 * becomes a call to a shared boolean SQL function. The tracker decides which instance emits that
 * function's definition, and variable tokens in the condition are hoisted into extra function
 * parameters. Otherwise the condition is translated inline, and an ABORT gate, when one
 * translates, adds a "__abort_reached" column and widens the WHERE predicate with OR. Outside a
 * mapplet body, an aborting filter is forced into a temporary table with a post-hook raise
 * statement.
 */
#nullable disable
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using static Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.BaseEtlElementTranslator;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations
{
    /// <summary>
    /// Translates Informatica PowerCenter Filter transformations to inline Snowflake SQL filter.
    /// Inherits shared condition logic from InfPcFilterTranslatorBase.
    /// </summary>
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
    public class InfPcFilterToSnowflakeTranslator : InfPcFilterTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
    {
        /// <summary>
        /// Shared claim registry; TryClaimMacroGeneration decides which translation emits a
        /// reusable function's definition.
        /// </summary>
        private readonly IInfPcReusableTransformationTracker tracker;
        /// <summary>
        /// Optional import that may be null, so every use goes through the null-conditional call.
        /// </summary>
        private readonly ILogger logger;
        /// <summary>
        /// Prefix handed to InfPcUdfParameterNamer when naming parameters that carry hoisted
        /// variable values.
        /// </summary>
        private const string HoistedVariableParameterPrefix = "p_";

        [ImportingConstructor]
        public InfPcFilterToSnowflakeTranslator(
            IInfPcReusableTransformationTracker tracker,
            [Import(AllowDefault = true)] ILogger logger = null)
            : base()
        {
            this.tracker = tracker;
            this.logger = logger;
        }

        /// <summary>
        /// The dbt-context overload always throws, so callers must use the Snowflake-context
        /// Translate below.
        /// </summary>
        protected override ITranslationResult[] Translate(FilterTransformation transformation, IEtlIrToDbtContext ctx)
        {
            throw new NotSupportedException("InfPcFilterToSnowflakeTranslator is a Snowflake Scripting translator; invoke it through the IEtlIrToSnowflakeContext overload.");
        }

        /// <summary>
        /// The steps run in order: check argument types, find the upstream CTE, and build the
        /// source-data CTE. Then build the plan, choose the shared-function call or the inline
        /// predicate, and wrap the SELECT in a CTE named by the context. Last come the abort
        /// post-hook and any function definition units.
        /// </summary>
        public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
        {
            if (transformation is not FilterTransformation filter)
            {
                throw new InvalidOperationException(
                    $"{nameof(InfPcFilterToSnowflakeTranslator)} received {transformation.GetType().Name}; dispatch by TypeNameToApplyTo should prevent this.");
            }

            if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
            {
                throw new InvalidOperationException(
                    $"{nameof(InfPcFilterToSnowflakeTranslator)} requires an IInfPcEtlIrToSnowflakeContext; got {context?.GetType().Name ?? "null"}.");
            }

            // The upstream name becomes the FROM target of the source-data CTE, so a null or empty
            // name cannot produce valid SQL and fails early.
            string upstreamCteName = infPcContext.GetUpstreamCteName(filter);
            if (string.IsNullOrEmpty(upstreamCteName))
            {
                throw new InvalidOperationException(
                    $"FilterTransformation '{filter.Name}' has no upstream CTE; cannot build inline SQL.");
            }

            // This condition filters rows inside the inner source-data CTE. The filter's own
            // predicate is applied separately in the outer SELECT's WHERE.
            var sqlFilter = InfPcRouterGroupConditionResolver.ResolveFor(filter, infPcContext);

            var sourceDataCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
                context: infPcContext,
                transformation: filter,
                upstreamName: upstreamCteName,
                aliasWithInputColumnNames: true,
                whereCondition: sqlFilter);

            var plan = BuildFilterPlan(filter, logger);

            // Outputs are bare column names because the source-data CTE aliases its columns with
            // the input column names.
            var outputColumnExprs = plan.OutputColumns
                .Select(column => (SqlExpr)Sql.SingleNameExpr(Sql.IdentMultipleLines(column.Name)))
                .ToArray();

            SqlExpr combinedPredicate;
            // Stays null unless the shared-function path claims the definition; the final return
            // attaches ExtraUnits only when it is non-null.
            SnowflakeAstStatUnit[] extraUnits = null;
            bool abortEmitted = false;
            // When the shared-function path succeeds, the ABORT gate logic below is skipped
            // entirely and abortEmitted stays false.
            if (TryBuildReusableFilterUdf(filter, plan, infPcContext, out var udfCall, out extraUnits))
            {
                combinedPredicate = udfCall;
            }
            else
            {
                SqlExpr abortExpr = null;
                // A null result means the plan's conditions contain no abort, so no gate column or
                // post-hook is produced.
                string abortCondition = InfPcAbortGate.BuildReachedCondition([plan.FilterConditions]);
                if (abortCondition != null)
                {
                    // The ABORT gate expression rides on the source-data SELECT beside the
                    // ports, so its event columns must first resolve to CTE-scope sources.
                    var gateBody = infPcContext.TranslateExpression(
                        abortCondition, filter.OutputColumns, filter.VariableReferences);
                    // The gate counts only when both translations return non-null; otherwise
                    // abortExpr stays null and no "__abort_reached" column is appended.
                    if (gateBody != null)
                    {
                        var gateEmit = infPcContext.TranslateExpression(
                            abortCondition, filter.OutputColumns, filter.VariableReferences);
                        if (gateEmit != null)
                        {
                            abortExpr = gateBody;
                            outputColumnExprs = outputColumnExprs
                                .Append(InfPcTranslationHelpers.BuildAliasedExpression(gateEmit, "__abort_reached"))
                                .ToArray();
                        }
                    }
                }

                abortEmitted = abortExpr != null;
                // Receives whether a gate was emitted and a deferred predicate builder. With
                // wrapNonBooleanAsTruthy, a non-boolean translated condition is turned into a
                // truthiness test.
                var baseCondition = InfPcAbortGate.TranslateGated(
                    infPcContext,
                    abortEmitted,
                    () => BuildFilterPredicate(plan, expr => infPcContext.TranslateExpression(expr, filter.OutputColumns, filter.VariableReferences, infPcContext.IssueReporterFor(filter.Id)), logger, wrapNonBooleanAsTruthy: true));

                // With a gate, the WHERE becomes (condition) OR (abort condition), so rows that
                // reach the abort also stay in this CTE's output beside their "__abort_reached"
                // column.
                combinedPredicate = abortExpr != null
                    ? Sql.Or(Sql.ParenthesizedExpr(new[] { baseCondition }), Sql.ParenthesizedExpr(new[] { abortExpr }))
                    : baseCondition;
            }

            var whereClause = Sql.WhereClause(combinedPredicate);

            // The outer SELECT reads from the inherited SourceDataName, which is the alias of the
            // source-data CTE placed in the WITH below.
            var select = Sql.Select(
                Sql.SelectBody(
                    null,
                    outputColumnExprs,
                    new SqlSelectBodyClause[]
                    {
                        Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName)) }),
                        whereClause,
                    }));

            var withCte = Sql.WithCte(select, cTEs: new[] { sourceDataCte });
            // The generated name is used both for this CTE and, on the abort path, as the table
            // the raise statement checks.
            string cteName = infPcContext.GenerateCteName(filter);

            var result = SnowflakeTranslationResult.FromCte(Sql.CommonTableExpression(Sql.SimpleName(cteName), withCte, null, null, true));

            // An aborting Filter outside a mapplet body is materialised in its own temporary
            // table and raises an error once the abort condition has been reached.
            if (abortEmitted && !infPcContext.IsInMappletBody)
            {
                var raise = InfPcAbortGate.BuildRaiseWhenReached(cteName, filter.Name);
                // The with-expression yields a changed copy of the result record, so result must
                // be reassigned.
                result = result with
                {
                    ForceTempTable = true,
                    PostHookStatements = [raise],
                };
            }

            return extraUnits != null ? result with { ExtraUnits = extraUnits } : result;
        }

        /// <summary>
        /// Returning false means the caller falls back to inline translation. Returning true always
        /// sets udfCall, while extraUnits is set only for the translation that wins the tracker
        /// claim.
        /// </summary>
        private bool TryBuildReusableFilterUdf(
            FilterTransformation filter,
            FilterPlan plan,
            IInfPcEtlIrToSnowflakeContext infPcContext,
            out SqlExpr udfCall,
            out SnowflakeAstStatUnit[] extraUnits)
        {
            udfCall = null;
            extraUnits = null;

            // Only reusable filters that have a condition and at least one input port qualify,
            // because the input ports become the function's leading parameters.
            if (!filter.IsReusable || !plan.HasCondition || filter.InputColumns.Count == 0)
            {
                return false;
            }

            if (filter.InputColumns.Any(column => !infPcContext.IsInputColumnConnected(filter, column)))
            {
                logger?.LogWarning(
                    "Reusable Filter '{TransformationName}' has an unconnected input port; translating it inline instead of as a shared UDF so the emitted SQL stays valid.",
                    plan.TransformationName);
                return false;
            }

            // Any variable token that cannot be typed or translated stops the shared-function
            // path.
            if (!TryResolveHoistedVariables(filter, plan, infPcContext, out var hoisted))
            {
                return false;
            }

            // Each hoisted token is replaced case-insensitively by its parameter name. A token T
            // mapped to parameter P turns "AMOUNT > T" into "AMOUNT > P", so the function body
            // references its own parameter.
            var templated = hoisted.Aggregate(
                plan.FilterConditions,
                (text, h) => text.Replace(h.Token, h.ParameterName, StringComparison.OrdinalIgnoreCase));

            var body = InfPcFilterTranslatorBase.BuildFilterPredicate(
                plan with { FilterConditions = templated },
                expr => infPcContext.TranslateExpression(expr, filter.OutputColumns, filter.VariableReferences, infPcContext.IssueReporterFor(filter.Id)),
                logger,
                wrapNonBooleanAsTruthy: true);

            // A body that reduces to the literal TRUE filters nothing, so no shared function is
            // worth emitting.
            if (body is SqlLiteralExpr { } literal &&
                literal.ToString()?.Trim().Equals("TRUE", StringComparison.OrdinalIgnoreCase) == true)
            {
                return false;
            }

            // The name comes from the declaring folder and definition name, so all instances of
            // the same reusable filter call the same function.
            var funcName = ReusableFilterFunctionName(filter);

            var parameters = new List<SqlParameterDeclaration>();
            var callArgs = new List<SqlArgument>();
            // Input ports come first and hoisted variables follow, in the same order for
            // declarations and call arguments, so positional arguments line up with parameters.
            foreach (var column in filter.InputColumns)
            {
                parameters.Add(Sql.ParameterDeclarationValue(
                    InfPcDataTypeMapping.BuildSizedSnowflakeType(column.DataType, column.Precision, column.Scale),
                    name: Sql.SimpleName(column.Name)));
                callArgs.Add(Sql.Argument(Sql.SingleNameExpr(Sql.IdentMultipleLines(column.Name))));
            }

            foreach (var h in hoisted)
            {
                parameters.Add(Sql.ParameterDeclarationValue(h.Type, name: Sql.SimpleName(h.ParameterName)));
                callArgs.Add(Sql.Argument(h.CallSiteExpr));
            }

            udfCall = Sql.FunctionExpr(
                Sql.SingleNameExpr(funcName),
                Sql.ArgumentList(callArgs.ToArray()));

            // Only the first claimant of funcName emits the CREATE FUNCTION unit; later instances
            // emit just the call.
            if (tracker.TryClaimMacroGeneration(funcName))
            {
                var definition = BuildBooleanUdfDefinition(funcName, parameters, body);
                extraUnits = [new SnowflakeAstStatUnit(funcName, funcName, [definition])];
            }

            return true;
        }

        internal static string ReusableFilterFunctionName(FilterTransformation filter) =>
            InfPcSharedObjectNaming.BuildName(
                InfPcSharedObjectNaming.ResolveDeclaringFolder(filter.DeclaringFolderName, filter.ContainingFolderName),
                InfPcSharedObjectNaming.ResolveDefinitionName(filter.DeclaringDefinitionName, filter.Name));

        /// <summary>
        /// Produces one entry per distinct variable token. The list is empty when there are no
        /// tokens, and the method returns false when any token cannot be resolved.
        /// </summary>
        private bool TryResolveHoistedVariables(
            FilterTransformation filter,
            FilterPlan plan,
            IInfPcEtlIrToSnowflakeContext infPcContext,
            out List<HoistedVariable> hoisted)
        {
            hoisted = new List<HoistedVariable>();

            var tokens = SqlPlaceholderUtils.SubstituteVariableTokens(plan.FilterConditions).VariableTokens;
            if (tokens.Count == 0)
            {
                return true;
            }

            // The caller's plain text Replace would also rewrite a token inside a quoted string,
            // so any $ inside a literal disables hoisting.
            if (HasDollarTokenInsideStringLiteral(plan.FilterConditions))
            {
                return false;
            }

            // Port names are already parameter names, so hoisted parameter names must avoid them
            // (case-insensitive).
            var portNames = filter.InputColumns
                .Select(column => column.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            foreach (var (fullToken, varName) in tokens)
            {
                // A token that appears more than once is hoisted once and shares a single
                // parameter.
                if (hoisted.Any(h => h.Token.Equals(fullToken, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                // The variable must be found in the filter's references and must declare a data
                // type, because that type becomes the parameter type.
                var varDef = filter.VariableReferences?.FindByNameAndNamespace(varName)?.ReferencedVariable;
                if (varDef == null)
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(varDef.DataType))
                {
                    return false;
                }
                var sqlType = InfPcVariableLetBuilder.ResolveVariableSqlDataType(varDef.DataType);
                // The call-site expression is translated in the calling query's scope and passed
                // as the argument for this token's parameter.
                var callSiteExpr = infPcContext.TranslateExpression(
                    fullToken,
                    filter.OutputColumns,
                    filter.VariableReferences,
                    infPcContext.IssueReporterFor(filter.Id));
                if (callSiteExpr == null)
                {
                    return false;
                }

                hoisted.Add(new HoistedVariable(
                    Token: fullToken,
                    ParameterName: ResolveParameterName(varName, portNames, hoisted),
                    Type: sqlType,
                    CallSiteExpr: callSiteExpr));
            }

            return true;
        }

        /// <summary>
        /// Emits CREATE OR REPLACE FUNCTION name(parameters) RETURNS BOOLEAN with the predicate
        /// expression as its $$-delimited body.
        /// </summary>
        private static ISqlStatement BuildBooleanUdfDefinition(
            string funcName,
            List<SqlParameterDeclaration> parameters,
            SqlExpr body) =>
            SfEmit.Instance.CreateFunction(
                Sql.CreateFunctionStart(new SqlStartOption[] { Sql.OrReplace() }),
                Sql.SimpleName(funcName),
                Sql.ParameterList(true, parameters.ToArray(), true),
                Sql.ReturnsClause(Sql.ReturnsDataType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean)))),
                body: SfEmit.Instance.RoutineBody(SfEmit.Instance.DoubleDollarSignBody(new ISqlStatement[] { body })));

        /// <summary>
        /// Token is the text found in the condition, ParameterName is what replaces it in the body,
        /// Type is the declared parameter type, and CallSiteExpr is the argument at the call.
        /// </summary>
        private sealed record HoistedVariable(
            string Token,
            string ParameterName,
            SqlDataType Type,
            SqlExpr CallSiteExpr);

        /// <summary>
        /// A candidate name counts as taken if it matches a port name or an earlier hoisted
        /// parameter, compared case-insensitively.
        /// </summary>
        private static string ResolveParameterName(
            string varName,
            IReadOnlySet<string> portNames,
            IReadOnlyList<HoistedVariable> alreadyHoisted) =>
            InfPcUdfParameterNamer.Resolve(
                HoistedVariableParameterPrefix,
                varName,
                name => portNames.Contains(name) ||
                    alreadyHoisted.Any(h => h.ParameterName.Equals(name, StringComparison.OrdinalIgnoreCase)));

        /// <summary>
        /// True when a `$` token occurs between single-quote boundaries — i.e. inside a string literal.
        /// </summary>
        private static bool HasDollarTokenInsideStringLiteral(string condition)
        {
            // The state flips on every quote, so a doubled quote flips twice and leaves it
            // unchanged. In "'it''s' $V" the quotes flip on, off, on, off, and the $ falls
            // outside, giving false. In "X = 'a$b'" the $ falls inside, giving true.
            bool inLiteral = false;
            foreach (char c in condition)
            {
                if (c == '\'')
                {
                    inLiteral = !inLiteral;
                }
                else if (c == '$' && inLiteral)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
