/*
 * Turns SSIS expression strings into Snowflake SQL expression trees. Each entry point parses the
 * string, gives the parse to a control flow or data flow translator, and on any exception returns
 * the expression from SsisExpressionFallbackFactory instead of throwing. Control flow translation
 * also has a variant that returns null, for callers that must decide for themselves what to do
 * with an expression that does not translate. Column expressions are parsed to a tree, and the
 * root node is found by matching end positions. The simplified path lets a caller replace a result
 * that is a bare variable reference with its own resolution.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using static Miberia.AnsiSql.AST.Operator;
using Miberia.Snow.Issues;
using Miberia.Transact;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration
{
    public class SsisExpressionHelper
    {
        /// <summary>
        /// Falls back only when TranslateControlFlowExpressionOrNull yields null, so addTaskIssue
        /// is used only on that path, to attach an issue to the fallback expression.
        /// </summary>
        public static SqlExpr TranslateExpressionForControlFlow(
            string expressionString,
            IOrchestrationConversionContext context,
            Func<SqlCompound, IssueName, object[], SqlCompound>? addTaskIssue = null,
            Func<string, SqlExpr?>? systemVariableResolver = null,
            Func<EtlVariableDefinition, SqlExpr>? variableReader = null)
        {
            return TranslateControlFlowExpressionOrNull(expressionString, context, systemVariableResolver, variableReader)
                ?? SsisExpressionFallbackFactory.CreateFallback(expressionString, addTaskIssue);
        }

        /// <summary>Null when the expression cannot be translated; does not mutate the task.</summary>
        public static SqlExpr? TranslateControlFlowExpressionOrNull(
            string expressionString,
            IOrchestrationConversionContext context,
            Func<string, SqlExpr?>? systemVariableResolver,
            Func<EtlVariableDefinition, SqlExpr>? variableReader = null)
        {
            // The catch takes every exception from parsing or translating, so a malformed
            // expression never reaches the caller; it only becomes null.
            try
            {
                var parsedExpression = SsisExpressionParserWrapper.ParseControlFlowExpression(expressionString);

                // A new translator is built per call, and the optional resolver and reader are
                // passed through as given.
                var translator = new SsisExpressionTranslator(context, new ControlFlowCastHandler(), SsisToSnowflakeTypeMapper.Instance, systemVariableResolver, variableReader);
                return translator.Translate(parsedExpression);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Data flow expressions use the same control flow parser but the data flow translator; any
        /// exception gives a fallback that carries createIssue.
        /// </summary>
        public static SqlExpr TranslateDataFlowExpression(SsisDataflowContext context, string expressionString, Func<SqlCompound,IssueName,object[],SqlCompound>? createIssue = null)
        {
            try
            {
                var parsedExpression = SsisExpressionParserWrapper.ParseControlFlowExpression(expressionString);
                var translator = new SsisDataFlowExpressionTranslator(context);
                return translator.Translate(parsedExpression);
            }
            catch
            {
                return SsisExpressionFallbackFactory.CreateFallback(expressionString, createIssue);
            }
        }

        public static SqlExpr TranslateColumnExpressionForDataFlow(SsisDataflowContext context, string expressionString, Func<SqlCompound,IssueName,object[],SqlCompound>? createIssue = null)
        {
            try
            {
                // Column expressions are parsed by ParseColumnExpression, which builds the node
                // list and picks the root itself.
                var parsedExpression = ParseColumnExpression(expressionString);
                var translator = new SsisDataFlowExpressionTranslator(context);
                return translator.Translate(parsedExpression);
            }
            catch
            {
                return SsisExpressionFallbackFactory.CreateFallback(expressionString, createIssue);
            }
        }

        public static bool IsFallbackExpression(SqlExpr expr)
        {
            return SsisExpressionFallbackFactory.IsFallback(expr);
        }

        /// <summary>
        /// Walks the parse tree with the DOM visitor and takes as root the first SsisExpression, in
        /// visitor order, whose end line and column equal those of the whole tree. When no node
        /// matches, TopExpressionNode stays null.
        /// </summary>
        private static ExpressionParseResult ParseColumnExpression(string expressionString)
        {
            var parseTree = SsisExpressionParserWrapper.ParseColumnExpressionAsParseTree(expressionString);
            var visitor = new Snowflake.SsisExpr.Ast.ExpressionDomVisitor();
            visitor.Visit(parseTree);

            SsisExpression? rootExpression = null;
            if (visitor.Nodes.Count > 0)
            {
                foreach (var node in visitor.Nodes)
                {
                    if (node is SsisExpression expr && expr.End.Line == parseTree.End.Line && expr.End.Column == parseTree.End.Column)
                    {
                        rootExpression = expr;
                        break;
                    }
                }
            }

            return new ExpressionParseResult
            {
                Status = expressionString,
                Nodes = visitor.Nodes,
                TopExpressionNode = rootExpression,
                OriginalString = expressionString
            };
        }

        /// <summary>Simplified expression translation for non-control-flow contexts (foreach collections, etc.)</summary>
        public static SqlExpr TranslateSimplifiedExpression(string? expressionString, Func<string, SqlExpr>? variableResolver = null, Func<SqlCompound,IssueName,object[],SqlCompound>? createIssue = null)
        {
            // Null, empty or whitespace input becomes an empty string literal and is never parsed.
            if (string.IsNullOrWhiteSpace(expressionString))
            {
                return new SqlLiteralString(string.Empty);
            }

            // A new, empty dataflow context is used, so the translator knows no data flow columns
            // here.
            var dataflowContext = new SsisDataflowContext();
            return TranslateSimplifiedExpression(dataflowContext, expressionString, variableResolver, createIssue);
        }

        /// <summary>Simplified expression translation for non-control-flow contexts (foreach collections, etc.) with dataflow context</summary>
        public static SqlExpr TranslateSimplifiedExpression(SsisDataflowContext dataflowContext, string? expressionString, Func<string, SqlExpr>? variableResolver = null, Func<SqlCompound,IssueName,object[],SqlCompound>? createIssue = null)
        {
            if (string.IsNullOrWhiteSpace(expressionString))
            {
                return new SqlLiteralString(string.Empty);
            }

            try
            {
                var expr = SsisExpressionParserWrapper.ParseControlFlowExpression(expressionString);
                // A null parse result goes straight to the fallback without translating.
                if (expr == null)
                {
                    return SsisExpressionFallbackFactory.CreateFallback(expressionString, createIssue);
                }

                var translator = new SsisDataFlowExpressionTranslator(dataflowContext);
                var result = translator.Translate(expr);

                // Handle variable references
                if (result is VariableExpression varExpr)
                {
                    // Only a result that is a bare VariableExpression is handed to
                    // variableResolver. Without a resolver, or with an empty name, the variable
                    // expression is returned as translated.
                    var varRef = varExpr.VariableName?.Value;
                    if (!string.IsNullOrEmpty(varRef) && variableResolver != null)
                    {
                        // Trim removes @, [ and ] from both ends, so @[User::X] is passed to the
                        // resolver as User::X.
                        var varName = varRef.Trim('@', '[', ']');
                        return variableResolver(varName);
                    }
                }

                return result;
            }
            catch
            {
                return SsisExpressionFallbackFactory.CreateFallback(expressionString, createIssue);
            }
        }
    }
}
