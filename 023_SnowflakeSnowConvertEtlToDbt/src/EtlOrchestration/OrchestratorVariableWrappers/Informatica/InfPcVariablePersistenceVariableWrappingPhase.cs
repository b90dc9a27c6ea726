/*
 * Appends variable-persistence statements to the pipeline task's statement list during variable
 * wrapping. First, each SetVariable usage becomes an update call that stores an aggregate of one
 * port read from the materialized source. That source is a temp table name for inline procedure
 * calls and a dbt intermediate model name otherwise. When the usage needs a comparison, the update
 * combines the new aggregate with the stored value through LEAST or GREATEST. Usages that need a
 * comparison, or that use COUNT, also get an EWI registered and an issue comment. Next, each
 * post-session success assignment copies a mapping variable's stored value into a target variable
 * at a literal scope, or registers an EWI when the source variable cannot be found.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System;
using System.Linq;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.Informatica
{
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcVariablePersistenceVariableWrappingPhase))]
    public class InfPcVariablePersistenceVariableWrappingPhase :
        IInfPcVariablePersistenceVariableWrappingPhase,
        IInfPcDataPipelineTaskVariableWrappingPhase
    {
        private readonly IIssueCommentGenerator issueCommentGenerator;

        /// <summary>
        /// Shortcut to the shared emitter instance that builds all SQL nodes in this class.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;

        [ImportingConstructor]
        public InfPcVariablePersistenceVariableWrappingPhase(
            IIssueCommentGenerator issueCommentGenerator)
        {
            this.issueCommentGenerator = issueCommentGenerator;
        }

        /// <summary>
        /// Fixed position of this phase relative to the other wrapping phases.
        /// </summary>
        public int Order => 400;

        public void Execute(
            InfPcDataPipelineTaskVariableWrappingContext context)
        {
            // Produces exactly one statement per usage, appended in usage order ahead of any
            // post-session assignment statements.
            foreach (var usage in context.Task.SetVariableUsages)
            {
                var snowflakeTypeName = ResolveComparisonTypeName(
                    context,
                    usage);

                ISqlStatement statement;
                // Only the name of the aggregated source differs between the two branches; the
                // persisted value and the scope variable are built the same way.
                if (context.IsInlineProcedureCall)
                {
                    statement = BuildSetVariableUpdateCall(
                        usage,
                        InfPcInlineNamingConventions.TempTableForCteNode(
                            usage.TransformationInstanceName),
                        context.ScopeVariableName,
                        snowflakeTypeName);
                }
                else
                {
                    statement = BuildSetVariableUpdateCall(
                        usage,
                        DbtIntermediateModel.FormatModelName(
                            usage.TransformationInstanceName),
                        context.ScopeVariableName,
                        snowflakeTypeName);
                }

                // Only one issue is attached per usage. A COUNT usage that also requires a
                // comparison is flagged only with the persistence-difference issue, because of the
                // else-if.
                if (usage.RequiresVariableComparison)
                {
                    context.TranslationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                        context.Task.FullName,
                        Miberia.Snow.Issues.IssueName.InformaticaPcSetVariablePersistenceDifference);

                    statement = issueCommentGenerator.AddIssueCommentToSqlNode(
                        statement,
                        (
                            Miberia.Snow.Issues.IssueName.InformaticaPcSetVariablePersistenceDifference,
                            Array.Empty<object>()));
                }
                else if (usage.AggregationType == "COUNT")
                {
                    context.TranslationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                        context.Task.FullName,
                        Miberia.Snow.Issues.IssueName.InformaticaPcSetVariableCountAggFunction);

                    statement = issueCommentGenerator.AddIssueCommentToSqlNode(
                        statement,
                        (
                            Miberia.Snow.Issues.IssueName.InformaticaPcSetVariableCountAggFunction,
                            Array.Empty<object>()));
                }

                context.Statements.Add(statement);
            }

            foreach (var assignment in context.Task.PostSessionSuccessAssignments)
            {
                // The source is matched case-insensitively by name, and the first match wins when
                // several mapping variables share a name.
                var sourceMappingVariable = context.MappingVariables
                    .FirstOrDefault(variable => string.Equals(
                        variable.Name,
                        assignment.SourceVariableName,
                        StringComparison.OrdinalIgnoreCase));

                if (sourceMappingVariable is null)
                {
                    context.TranslationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                        context.Task.FullName,
                        Miberia.Snow.Issues.IssueName.InformaticaPcVariableAssignmentSourceUnresolved);

                    // An unresolved source yields no statement for this assignment, and the
                    // remaining assignments are still processed.
                    continue;
                }

                // A missing orchestrator name is treated as an empty scope, both for the target
                // lookup and for the literal scope written below.
                var orchestratorScope = context.Task.OrchestratorName ?? string.Empty;

                // The target must match both by name and by the orchestrator's scope, so a
                // variable with the same name in another scope is not picked.
                var targetVariable = context.VariableContext.AllDefinitions
                    .FirstOrDefault(variable =>
                        string.Equals(
                            variable.Name,
                            assignment.TargetVariableName,
                            StringComparison.OrdinalIgnoreCase)
                        && string.Equals(
                            variable.Scope,
                            orchestratorScope,
                            StringComparison.OrdinalIgnoreCase));

                // When no definition is found, the raw target name is used as the SQL variable
                // reference instead of a constant reference.
                var targetVariableSqlName = targetVariable?.ConstantReference
                    ?? assignment.TargetVariableName;

                // A found target's scope already equals orchestratorScope ignoring case, so this
                // only swaps in the definition's casing. For example, orchestrator "wf_Load" with
                // a definition scope "WF_LOAD" writes "WF_LOAD" as the literal.
                var effectiveTargetScope = orchestratorScope;
                if (!string.IsNullOrEmpty(targetVariable?.Scope))
                {
                    effectiveTargetScope = targetVariable.Scope;
                }

                // The source value is read through the runtime scope variable, while the target is
                // written with a literal scope, so the two variables may belong to different
                // scopes.
                var sourceValueExpression = VariableCodeGenerationHelper
                    .BuildGetControlVariableUdfCallFromScopeParam(
                        sourceMappingVariable.ConstantReference,
                        context.ScopeVariableName);

                context.Statements.Add(
                    VariableCodeGenerationHelper.BuildUpdateControlVariableCallWithLiteralScope(
                        targetVariableSqlName,
                        sourceValueExpression,
                        effectiveTargetScope));
            }
        }

        /// <summary>
        /// Looks up the mapping variable by constant reference, ignoring case. Returns null when
        /// there is no match or the data type is blank, in which case no casts are added.
        /// </summary>
        private static string? ResolveComparisonTypeName(
            InfPcDataPipelineTaskVariableWrappingContext context,
            Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.InfPcSetVariableUsage usage)
        {
            var mappingVariable = context.MappingVariables.FirstOrDefault(variable =>
                string.Equals(
                    variable.ConstantReference,
                    usage.VariableConstantReference,
                    StringComparison.OrdinalIgnoreCase));

            if (mappingVariable is null || string.IsNullOrWhiteSpace(mappingVariable.DataType))
            {
                return null;
            }

            return mappingVariable.DataType;
        }

        /// <summary>
        /// Builds an update of the control variable to TO_VARIANT of a scalar subquery such as
        /// SELECT MAX(port) FROM source. With a comparison, the subquery value and the stored value
        /// are combined, for example GREATEST_IGNORE_NULLS(new, existing) for MAX.
        /// </summary>
        private static ISqlStatement BuildSetVariableUpdateCall(
            Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.InfPcSetVariableUsage usage,
            string materializedName,
            string scopeVariableName,
            string? snowflakeTypeName)
        {
            var portName = Sql.SingleNameExpr(Sql.IdentMultipleLines(usage.PortName));
            var aggregationFunction = Sql.FunctionExpr(
                Sql.SingleNameExpr(usage.AggregationType),
                Sql.ArgumentList(new[] { Sql.Argument(portName) }));

            var fromClause = Sql.FromClause(
                true,
                new[] { Sql.TableOrQueryFactor(Sql.SimpleName(materializedName)) });
            var selectCountQuery = Sql.SelectExpr(
                Sql.Select(Sql.SelectBody(
                    null,
                    new SqlExpr[] { aggregationFunction },
                    new SqlSelectBodyClause[] { fromClause })));
            SqlExpr expressionToPersist =
                selectCountQuery;

            if (usage.RequiresVariableComparison)
            {
                var existingVariableValueExpression = VariableCodeGenerationHelper
                    .BuildGetControlVariableUdfCallFromScopeParam(
                        usage.VariableConstantReference,
                        scopeVariableName);

                // Every aggregation other than MAX uses the LEAST variant. The IGNORE_NULLS forms
                // keep a null stored value, such as on a first run, from nulling out the result.
                var aggregateFunctionName = "LEAST_IGNORE_NULLS";
                if (usage.AggregationType == "MAX")
                {
                    aggregateFunctionName = "GREATEST_IGNORE_NULLS";
                }

                // Cast both values to the variable's data type when it is known
                SqlExpr newValueExpression = selectCountQuery;
                SqlExpr existingValueExpression = existingVariableValueExpression;

                // Casting both arguments to the variable's type makes the comparison use that type
                // rather than the raw types of the subquery and of the stored value.
                if (!string.IsNullOrWhiteSpace(snowflakeTypeName))
                {
                    var snowflakeDataType = InfPcVariableLetBuilder.ResolveVariableSqlDataType(snowflakeTypeName!);
                    newValueExpression = Sql.ExplicitCast(selectCountQuery,
                        snowflakeDataType);
                    existingValueExpression = Sql.ExplicitCast(existingVariableValueExpression,
                        snowflakeDataType);
                }

                expressionToPersist = Sql.FunctionExpr(
                    Sql.SingleNameExpr(aggregateFunctionName),
                    Sql.ArgumentList(new[]
                    {
                        Sql.Argument(newValueExpression),
                        Sql.Argument(existingValueExpression),
                    }));
            }

            // The persisted value is always wrapped in TO_VARIANT, whether or not a comparison
            // applies.
            var sourceExpression = Sql.FunctionExpr(
                        Sql.SingleNameExpr("TO_VARIANT"),
                        Sql.ArgumentList(new[] { Sql.Argument(expressionToPersist) }));

            // Unlike the post-session assignment path, this call receives the scope as a variable
            // name rather than as a literal.
            var finalStatement = VariableCodeGenerationHelper.BuildUpdateControlVariableCall(
                        usage.VariableConstantReference,
                        sourceExpression,
                        scopeVariableName);

            return finalStatement;
        }
    }
}
