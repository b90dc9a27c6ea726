/*
 * Turns T-SQL EXECUTE statements with a string body or an AT (linked server) body into Snow Script
 * EXECUTE IMMEDIATE, and puts an issue on EXECUTE AS bodies without rewriting them. IsApplicable
 * passes over procedure calls, OPENDATASOURCE bodies, and string or AT bodies for which the
 * dynamic SQL analyzer already produced an expression. NewNode dispatches on the body kind. The
 * string and AT paths both end in either a variable name or a transformed string expression, and
 * each returns a flag saying whether the result counts as executable. The new statement then gets
 * dynamic SQL warnings, an optional missing-dependency check, and the issues chosen from the
 * collected flags, in that order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSExecuteReplacer : TSqlSingleReplaceAstDelegate<SqlExecute, SqlExecute, TSqlToSnowContext>
    {
        /// <summary>
        /// Passed as the argument text of the info issue when the string body carries an AS clause.
        /// </summary>
        private const string ContextChange = "EXECUTE AS USER/LOGIN";
        /// <summary>
        /// Passed as the argument text of the info issue for every AT body.
        /// </summary>
        private const string RemoteConnection = "EXECUTE AT LINKED SERVER CONNECTION";
        private readonly ITSqlDynamicSqlUsagesHelper TSqlDynamicSqlUsagesHelper;
        /// <summary>
        /// Imported with AllowDefault, so it may be null; NewNode calls it only through the
        /// null-conditional operator.
        /// </summary>
        private readonly MissingDependenciesHelper? MissingDependenciesHelper;

        [ImportingConstructor]
        public TSqlToSSExecuteReplacer([Import(AllowDefault = true)]ITSqlDynamicSqlUsagesHelper? tSqlDynamicSqlUsagesHelper,
            [Import(AllowDefault = true)]MissingDependenciesHelper? missingDependenciesHelper)
        {
            TSqlDynamicSqlUsagesHelper = tSqlDynamicSqlUsagesHelper;
            MissingDependenciesHelper = missingDependenciesHelper;
        }

        protected override bool IsApplicable(SqlExecute node, TSqlToSnowContext context)
        {
            // When the analyzer ran and the node already yields a dynamic SQL expression, this
            // delegate leaves the string or AT body alone.
            if (node.ExecuteBody is TSqlExecuteStringBody or TSqlExecuteAtBody &&
                DynamicSqlAnalyzerCoverage.DidAnalyzerRun(context) &&
                ((ISqlDynamicSqlExecution)node).GetDynamicSqlExpression() is not null)
            {
                return false;
            }

            // Procedure-call and OPENDATASOURCE bodies are never handled here, and neither is
            // anything outside a script node.
            return node.ExecuteBody is not (TSqlExecuteBody or TSqlExecuteOpenDataSourceBody)
                   && context is { ShouldMigrateToSnowScript: true }
                   && context.IsInsideScriptNode();
        }

        protected override SqlExecute NewNode(SqlExecute node, TSqlToSnowContext ctx)
        {
            SqlExecute result;
            SqlExecuteBody newBody;

            // These flags are set by the switch and only turned into issues in
            // AddNecessaryWarnings, after the statement is rebuilt.
            var contextChangeWarning = false;
            var remoteConnection = false;
            var shouldExecute = false;

            switch (node.ExecuteBody)
            {
                case TSqlExecuteStringBody stringBody:
                    shouldExecute = GetExecuteBodyFromStringBody(stringBody, ctx, out newBody, ref contextChangeWarning);
                        break;
                // An AT body always raises the remote-connection flag, whatever its argument is.
                case TSqlExecuteAtBody atBody:
                    shouldExecute = GetExecuteBodyFromAtBody(atBody, ctx, out newBody);
                    remoteConnection = true;
                    break;
                // EXECUTE AS returns the original node, decorated against the original node, and
                // skips every warning step below.
                case TSqlExecuteAsBody:
                    result = node;
                    EwiProcessor.AddEwiDecoration(result, ctx.OriginalNode, ctx, TSqlIssues.ESS0021,
                        CommentPos.Above);
                    return result;
                // Any other body kind keeps its body, and because shouldExecute stays false it
                // receives the TSQL0001 issue.
                default:
                    shouldExecute = false;
                    newBody = node.ExecuteBody;
                    break;
            }

            result = Sql.Execute(Sql.ExecuteImmediate(), newBody);
            TSqlDynamicSqlUsagesHelper.AddWarning(result, ctx);
            MissingDependenciesHelper?.CheckForMissingDependencies(result, ctx);
            result = AddNecessaryWarnings(result, ctx, contextChangeWarning, remoteConnection, shouldExecute);
            return result;
        }

        /// <summary>
        /// Each flag adds its own decoration independently, so they stack. For example, an AT body
        /// whose variable has no false entry in DontExecuteVariable gets both the remote-connection
        /// info and TSQL0001.
        /// </summary>
        private SqlExecute AddNecessaryWarnings(SqlExecute result, TSqlToSnowContext context, bool contextChange, bool remoteConnection, bool shouldExecute)
        {
            if (contextChange)
            {
                EwiProcessor.AddEwiDecoration(result, context, TSqlIssues.SSC_EWI_TSQL0001INFO, CommentPos.Above, ContextChange);
            }
            if (remoteConnection)
            {
                EwiProcessor.AddEwiDecoration(result, context, TSqlIssues.SSC_EWI_TSQL0001INFO, CommentPos.Above, RemoteConnection);
            }
            if (!shouldExecute)
            {
                EwiProcessor.AddEwiDecoration(result, context, TSqlIssues.SSC_EWI_TSQL0001, CommentPos.Above);
            }
            return result;
        }

        private bool GetExecuteBodyFromStringBody(TSqlExecuteStringBody stringBody, TSqlToSnowContext context, out SqlExecuteBody newBody, ref bool contextChangeWarning)
        {
            // Assumes the first argument is a TSqlExecuteProcedureArg; the cast throws for any
            // other argument type.
            var stringExpression = ((TSqlExecuteProcedureArg) stringBody.Argument.First).Value;

            if (stringExpression is SqlExprName expressionName)
            {
                var resultExecution = CreateExecuteBodyFromVariableName(expressionName, context, out newBody);

                // An AS clause on the string body sets the context-change flag on both the
                // variable path and the expression path.
                if (stringBody.Aas.HasValue)
                {
                    contextChangeWarning = true;
                }
                
                return resultExecution;
            }

            var execute = CreateExecuteBodyFromExpression(stringExpression, context, out newBody);
            if (stringBody.Aas.HasValue)
            {
                contextChangeWarning = true;
            }
            return execute;
        }

        private bool GetExecuteBodyFromAtBody(TSqlExecuteAtBody atBody, TSqlToSnowContext context, out SqlExecuteBody newBody)
        {
            var possibleStringExpression = (TSqlExecuteProcedureArg)atBody.Argument.First;

            if (possibleStringExpression.Value is SqlExprName atBodyVariableName)
            {
                return CreateExecuteBodyFromVariableName(atBodyVariableName, context, out newBody);
            }

            return CreateExecuteBodyFromExpression(possibleStringExpression.Value, context, out newBody);
        }

        private bool CreateExecuteBodyFromVariableName(ISqlName variableName, TSqlToSnowContext context, out SqlExecuteBody resultBody)
        {
            // The at sign is removed before the name is used, both for the new identifier and for
            // the DontExecuteVariable lookup.
            var atSignMissingName = NameManipulationUtils.RemoveAtCharacterFromName(variableName);
            var executionBody = Sql.ExecuteBodyName(Sql.SingleNameExpr(Sql.Ident(atSignMissingName)));

            resultBody = executionBody;

            // Returns true only when the stripped name is present and mapped to false. For
            // example, @sql with entry "sql" set to false gives true, while a missing entry or
            // true gives false, which adds TSQL0001.
            return context.DontExecuteVariable.TryGetValue(atSignMissingName, out var complyWithSafetyPolicy)
                   && !complyWithSafetyPolicy;
        }

        private bool CreateExecuteBodyFromExpression(SqlExpr expression, TSqlToSnowContext context, out SqlExecuteBody resultBody)
        {
            // When the analyzer covers the expression, it is kept untouched and counted as
            // executable.
            if (DynamicSqlAnalyzerCoverage.ShouldSkipLegacyEmbeddedTransform(expression, context))
            {
                resultBody = Sql.ExecuteBodyExpr(expression);
                return true;
            }

            var embeddedTransformer = new TSqlEmbeddedTransformer<TSqlToSnowContext>(context);
            // The boolean from the embedded transformation becomes this method's result, and
            // therefore the shouldExecute flag.
            var containsDynamicParameters = DynamicTSqlTransformationHelper.TransformExecutedStringExpression(expression, context, embeddedTransformer, out var newExpression);
            resultBody = Sql.ExecuteBodyExpr(newExpression);
            return containsDynamicParameters;
        }

    }
}
