using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Synonyms;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Registered under both source dialects so one replacer serves synonym-bearing and plain T-SQL
    /// inputs alike.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSExecuteProcedureReplacer : TopLevelUnitReplaceAstDelegate<SqlExecute, SqlQuery, TSqlToSnowContext>
    {
        private readonly ITSqlDynamicSqlUsagesHelper TSqlDynamicSqlUsagesHelper;

        private readonly ITSqlSynonymTransformerManager synonymTransformer;

        [ImportingConstructor]
        public TSqlToSSExecuteProcedureReplacer([Import(AllowDefault = true)]ITSqlDynamicSqlUsagesHelper? tSqlDynamicSqlUsagesHelper,
            ITSqlSynonymTransformerManager synonymTransformer)
        {
            TSqlDynamicSqlUsagesHelper = tSqlDynamicSqlUsagesHelper;
            this.synonymTransformer = synonymTransformer;
        }

        /// <summary>
        /// Only named-procedure bodies are handled here; string and AT bodies go to the dynamic
        /// EXECUTE replacer, and calls nested inside another EXEC are skipped.
        /// </summary>
        protected override bool IsApplicable(SqlExecute node, TSqlToSnowContext context)
        {
            return context is { ShouldMigrateToSnowScript: true, IsInsideExec: false }
                   && node.ExecuteBody is TSqlExecuteBody;
        }

        /// <summary>
        /// Adds an issue to the call when the binding of its arguments to the called procedure
        /// cannot be established.
        /// </summary>
        private void MarkCallWithUnestablishedBinding(
            SqlQuery callStatement,
            SqlExecute node,
            TSqlExecuteBody body,
            SqlArgumentList argumentList,
            TSqlToSnowContext ctx)
        {
            // Decorations are keyed on the node as first seen, so the original is preferred over
            // the partly rewritten one when available.
            var transformingNode = ctx.OriginalNode as SqlExecute ?? node;
            // A call is left unmarked only when callee order is known not to depend on input, no
            // DEFAULT keyword is passed and no named argument targets a numbered procedure.
            if (TSqlDecorations.IsCalleeOrderUnaffectedByInput(transformingNode, ctx.ItemInstance)
                && !TSqlExecuteProcedureUtilities.HasDefaultKeywordArgument(body.Parameters)
                && !IsNumberedCallWithNamedArgument(body))
            {
                return;
            }

            // Even when positional binding is uncertain, an established dynamic binding for this
            // argument count makes the warning unnecessary.
            if (TSqlArgumentFreeCall.IsDynamicCallBindingEstablished(
                body, argumentList.Arguments.Count, ctx))
            {
                return;
            }

            EwiProcessor.AddEwiDecoration(
                callStatement,
                ctx,
                IssueName.CallBindingNotEstablished,
                CommentPos.Right,
                body.ModuleName.Name.GetName(NameFormat.Plain));
        }

        /// <summary>
        /// Whether the call targets a numbered procedure and passes at least one argument by name.
        /// </summary>
        private static bool IsNumberedCallWithNamedArgument(TSqlExecuteBody body)
        {
            // Numbered procedures are renamed per version, so a named argument cannot be matched
            // against the original parameter list.
            return TSqlNumberedProcedure.TryGetRenamedVersion(body.ModuleName, out _)
                && body.Parameters.Any(parameter => parameter is TSqlExecuteProcedureArg { Name.HasValue: true });
        }

        /// <summary>
        /// Versions routine calls and their definitions through one naming pipeline.
        /// </summary>
        private SqlCall CreateCall(TSqlExecuteBody body, SqlArgumentList argumentList, TSqlToSnowContext ctx)
        {
            var callName = body.ModuleName.Name;

            // An unnumbered call keeps its name, qualified when the called routine can be resolved.
            if (!TSqlNumberedProcedure.TryGetRenamedVersion(body.ModuleName, out var version))
            {
                if (TSqlNameProvider.TryQualifyCalledRoutineName(ctx, callName, out var qualifiedCalleeName))
                {
                    callName = qualifiedCalleeName;
                }

                return Sql.Call(Sql.RoutineInvocation(callName, argumentList));
            }

            // A numbered call to a synonym refers to the thing the synonym names, so the name
            // is mapped to that routine's name before the version is appended.
            if (ctx.OriginalNode is SqlExecute { ExecuteBody: TSqlExecuteBody originalBody }
                && synonymTransformer.ResolveExecutedProcedure(originalBody, ctx.SymbolResolver) is not null)
            {
                callName = TSqlNameProvider.ForRoutineName(ctx, callName)
                    .GetNewName(callName);
            }

            // A null result means the versioned name could not be formed; the call then keeps the
            // unversioned name and carries an issue instead of failing.
            var versionedName = TSqlNumberedProcedure.WithVersionSuffix(callName, version, ctx);
            if (versionedName is null)
            {
                var nameKeptCall = Sql.Call(Sql.RoutineInvocation(callName, argumentList));
                TSqlNumberedProcedure.AddVersionNotNameableEwi(EwiProcessor, nameKeptCall, callName, version, ctx);
                return nameKeptCall;
            }

            return Sql.Call(Sql.RoutineInvocation(versionedName, argumentList));
        }

        /// <summary>
        /// Whether the call lies inside a procedure declared to return no result sets and does not
        /// target a numbered procedure.
        /// </summary>
        private static bool IsResultSetsNoneOfUnresolvedCallee(SqlExecute node, TSqlExecuteBody body, TSqlToSnowContext ctx)
        {
            // Numbered callees are excluded because their renamed target may not share the
            // caller's result-set declaration.
            return TSqlExecuteProcedureUtilities.IsResultSetsNoneInsideProcedure(node, ctx)
                && !TSqlNumberedProcedure.TryGetRenamedVersion(body.ModuleName, out _);
        }

        protected override bool ReplaceTopLevel(SqlExecute node, TSqlToSnowContext ctx,
            out SqlQuery result)
        {
            // IsApplicable saw the original node; the one handed here is rebuilt around its replaced
            // children, and a body already replaced (sp_executesql as EXECUTE IMMEDIATE) is kept.
            if (node.ExecuteBody is not TSqlExecuteBody body)
            {
                result = node;
                return true;
            }

            var sequenceBuilder = new SequenceBuilder<SqlArgumentBase, SqlComma>();
            // Only procedure arguments become call arguments; other argument kinds are dropped,
            // and parameter names are not carried, so binding is positional.
            foreach (TSqlExecuteArg param in body.Parameters)
            {
                if (param is TSqlExecuteProcedureArg parameter)
                {
                    sequenceBuilder.Add(Sql.Argument(parameter.Value));
                }
            }

            var argumentList = Sql.ArgumentList(sequenceBuilder.Build());
            var call = CreateCall(body, argumentList, ctx);
            // A server part in the name means the call reaches a linked server, which the target
            // cannot call directly, so it is flagged.
            if (TSqlLinkedServerObjectName.HasServerPart(body.ModuleName.Name))
            {
                EwiProcessor.AddEwiDecoration(call, ctx, IssueName.LinkedServerReferenceUnsupported, CommentPos.Above,
                    "LINKED SERVER REFERENCE");
            }

            // Warnings are attached to the call before it may be commented out, so they stay with
            // the rewritten statement.
            MarkCallWithUnestablishedBinding(call, node, body, argumentList, ctx);
            TSqlDynamicSqlUsagesHelper.AddWarning(call, ctx);

            if (!IsResultSetsNoneOfUnresolvedCallee(node, body, ctx))
            {
                // Comment out EXEC clauses if necessary
                call = TSqlExecuteProcedureUtilities.CommentOutWithExecuteClause(call, node, ref ctx);
            }

            // For INSERT ... EXEC the parent consumes the call through a decoration, so the
            // original node is returned to keep the tree shape the parent expects.
            if (ctx.Parent is TSqlInsertIntoExecute)
            {
                TSqlDecorations.SetTransformedCallForInsertExec(node, call, ctx.ItemInstance);
                result = node;
                return true;
            }

            result = call;
            return true;
        }
    }
}
