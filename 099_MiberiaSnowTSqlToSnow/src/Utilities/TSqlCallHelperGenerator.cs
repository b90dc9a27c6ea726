/*
 * Turns T-SQL function calls into calls of a JavaScript CALL helper. TransformFunctionCall
 * registers the helper emitter, and the node is then transformed inside an embedded statement
 * context that records bindings. With no bindings, the result is CALL('sql') built from the
 * pretty-printed node. Otherwise EmitCall rebuilds the routine name and emits CALL('sql',
 * [bindings]).
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public class TSqlCallHelperGenerator : CallHelperGenerator<TSqlToJSContext>
    {
        private static TSqlCallHelperGenerator instance;
        public static TSqlCallHelperGenerator Instance => 
            instance ?? (instance = new TSqlCallHelperGenerator());

        public override void TransformFunctionCall(SqlFunctionExpr node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            // The emitter is registered before the transform, so the helper definition is
            // available for the emitted call.
            ctx.HelpersManager.AddHelperEmitterMethod("CALL", GetCallHelper);
            TransformFunctionToHelperCall(node, target, ctx);
        }

        public JSExpr EmitCall(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx)
        {
            // The name is recomputed with the schema, database and USE settings of the embedded
            // context rather than taken from the node as written.
            var sqlEmit = SqlEmit.Instance;
            
            // Extract the procedure/function name
            var name = new TSqlNameProvider(
                ctx.CustomSchemaName,
                ctx.CustomDatabaseName,
                string.Empty,
                ctx.UseExistingNameQualification,
                ctx.IsUsingDatabase,
                ctx.CurrentUseDatabaseName,
                null)
                .GetNewName((SqlExprName)node.Name, false);

            // Generate the SQL string representation
            var invocation = sqlEmit.RoutineInvocation(name, node.ArgumentList);
            // The printed SQL is trimmed and wrapped in a single-quoted JS string literal.
            var sqlString = CommonUtils
                .PrettyPrint(invocation, ctx.CurrentFileLocator, true, false, ctx.ItemInstance)
                .Trim();

            // Build the CALL invocation: CALL(sql, bindings)
            var sqlArgument = Js.Literal(sqlString, QuoteType.SingleQuote);
            
            var args = new List<JSExpr> { sqlArgument };

            // Add bindings array if there are any
            if (ctx.Bindings?.Count > 0)
            {
                args.Add(Js.ArrayLiteral(ctx.Bindings));
            }

            var callArgs = Js.ArgList(Sequence.Create<JSExpr, JSComma>(args, null, false));

            return Js.Call(Js.SingleAccess("CALL"), callArgs);
        }

        protected override void TransformFunctionToHelperCall(SqlFunctionExpr node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            var outputResult = (IAst)node;

            node.SetDecorationDontBindFunction(ctx.ItemInstance);

            var outputContext = TSqlToSnowTransformationUtilities.CreateTSqlEmbeddedContextFromJsContext(ctx);
            // We always contain at least a CALL helper
            outputContext.ContainingHelpers |= ContainingHelpers.Call;

            // The node is passed by ref and may be replaced, and bindings are collected into
            // outputContext; both results are read by GetNewCall.
            TSqlToSnowTransformationUtilities.ApplyTransformToSnowGivenContext(
                ref outputResult,
                ctx,
                ref outputContext);

            var newCall = GetNewCall(node, ctx, outputResult, outputContext);

            target.Add(newCall);
        }

        private JSExpressionStat GetNewCall(
            SqlFunctionExpr node,
            TSqlToJSContext ctx,
            IAst newNode,
            TSqlEmbeddedStatementContext embeddedContext)
        {
            // EmitCall is reached only when bindings exist, and its cast requires the transform to
            // have left a SqlFunctionExpr.
            if (embeddedContext.Bindings.Count <= 0)
            {
                return Js.ExpressionStat(
                    Js.Call(
                        Js.SingleAccess("CALL"),
                        Js.Literal(CommonUtils.PrettyPrint(newNode as ICompound, ctx.CurrentFileLocator, true, false, null), QuoteType.SingleQuote)),
                    true);
            }

            var newCallExpr = EmitCall((SqlFunctionExpr)newNode, embeddedContext);
            return Js.ExpressionStat(newCallExpr);
        }
    }
}
