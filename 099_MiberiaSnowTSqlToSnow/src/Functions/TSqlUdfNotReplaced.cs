/*
 * Converts calls to user-defined functions for both the TSql and Sy pipelines, except calls
 * embedded inside an If helper. A call is first offered to callee inlining. Otherwise the callee's
 * pattern is looked up under a key with any database part pruned. Calls to functions that become
 * procedures get named arguments and a migration status, and get an EWI unless the call is an
 * admitted whole-assignment shape. Inside a function that is not a procedure target, calls on a
 * call cycle or bound-argument calls that reach an admitted query reader get their own EWI. Every
 * path that does not return early has its name database-qualified and is then resolved through the
 * fold scope.
 */
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlUdfNotReplaced : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private const string Queries = "CALLING PROCEDURES INSIDE QUERIES";
        /// <summary>
        /// A symbol key with three parts counts as database-qualified; pruning its parent drops the
        /// database part, so db.schema.fn and schema.fn share one pattern key.
        /// </summary>
        private const int DatabaseQualifiedNamePartCount = 3;
        /// <summary>
        /// Used only to rewrite arguments as named arguments when a procedure's parameters are
        /// reordered.
        /// </summary>
        private readonly TSqlToSnowNameTransformer nameTransformer;

        [ImportingConstructor]
        public TSqlUdfNotReplaced(TSqlToSnowNameTransformer nameTransformer)
        {
            this.nameTransformer = nameTransformer;
        }

        public override PriorityLevel SCPriority => PriorityLevel.ScriptScope;

        /// <summary>
        /// A context that is not an embedded statement context passes the first test. Otherwise the
        /// call is skipped when ContainingHelpers has the If flag. The call must also resolve as a
        /// user-defined function through the context's symbol resolver.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
            => (context is not TSqlEmbeddedStatementContext embedded || !embedded.ContainingHelpers.HasFlag(ContainingHelpers.If))
            && TSqlTypeSolver.Instance.IsUserDefinedFunction(node, key => context.SymbolResolver.GetSymbol(key), out _);

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // A successful inline returns immediately, skipping EWIs, database qualification and
            // fold-scope resolution.
            if (Utils.ScalarUdfCalleeInline.TSqlInlinedCalleeCall.TryReplace(node, ctx) is { } inlined)
            {
                return inlined;
            }

            var transformation = ctx.GetFunctionPattern(GetDefinitionPatternKey(node));
            if (transformation is FunctionTargetTransformation.ToSsProcedure or FunctionTargetTransformation.ToJsProcedure)
            {
                // The staged original call receives the migration status, while the named-argument
                // rewrite produces a new converted node. When the original is not a function call,
                // only the EWI below is added.
                if (ctx.OriginalNode as SqlFunctionExpr is { } staged)
                {
                    node = TSqlUdfCallerReplacer.UseNamedArgumentsForReorderedProcedure(staged, node, ctx, nameTransformer);

                    // An admitted whole-assignment call returns without the query-call EWI,
                    // qualification or fold resolution.
                    if (TSqlWholeAssignmentCallShape.IsAdmitted(staged, ctx))
                    {
                        AssessmentDecorations.SetMigrationStatus(staged, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
                        return node;
                    }

                    // The status is recorded here too, and the call then falls through to the
                    // query-call EWI.
                    AssessmentDecorations.SetMigrationStatus(staged, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
                }

                EwiProcessor.AddEwiDecoration(node, ctx, PublicApiIssueName.TSql_NotReplacedFunction_Query, CommentPos.Right, Queries);
            }
            else if (IsEnclosedInFunction(ctx) &&
                     ctx.FunctionCallCycles is { } cycles &&
                     ctx.OriginalNode as SqlFunctionExpr is { } convertedRecursiveCall &&
                     TSqlDecorations.TryGetUserFunctionCall(convertedRecursiveCall, ctx.ItemInstance, out var caller, out var callee) &&
                     cycles.IsOnCycle(caller, callee))
            {
                // A call that is part of a cycle of user-defined functions is not migrated.
                EwiProcessor.AddEwiDecoration(node, ctx, ScalarUdfMigrationIssueName.TSql_Scalar_Udf_Cycle_Migration, CommentPos.Right);
            }
            else if (IsEnclosedInFunction(ctx) &&
                     ctx.FunctionFoldAdmissions is { } foldAdmissions &&
                     ctx.OriginalNode as SqlFunctionExpr is { } convertedBoundCall &&
                     TSqlDecorations.IsCallerBoundArgumentCall(convertedBoundCall, ctx.ItemInstance) &&
                     ReachesAdmittedQueryReader(node, convertedBoundCall, foldAdmissions, ctx))
            {
                // A call whose arguments are bound to the caller's parameters cannot be folded into an admitted query reader.
                EwiProcessor.AddEwiDecoration(node, ctx, ScalarUdfMigrationIssueName.TSql_Scalar_Udf_Fold_Not_Translatable, CommentPos.Right);
            }

            // Qualification runs first, so the fold scope receives the already-qualified converted
            // call.
            return ResolveInFoldScope(QualifyWithRoutineDatabase(node, ctx), ctx);
        }

        /// <summary>
        /// Inside a function with a fold scope, the scope resolves the original call; otherwise the converted call is returned unchanged.
        /// </summary>
        internal static SqlExpr ResolveInFoldScope(SqlFunctionExpr converted, TSqlToSnowContext ctx)
        {
            // All three conditions must hold: an embedded-in-function context, a non-null
            // FoldScope and an original node that is a function call. Otherwise the converted call
            // passes through.
            return ctx is TSqlEmbeddedInFunctionContext { FoldScope: { } foldScope } embedded
                && ctx.OriginalNode is SqlFunctionExpr originalCall
                ? foldScope.ResolveCall(originalCall, converted)
                : converted;
        }

        /// <summary>
        /// Qualifies the called routine's name with the routine's database when it can be determined. Calls that are
        /// converted into function expressions or query readers are left untouched.
        /// </summary>
        internal static SqlFunctionExpr QualifyWithRoutineDatabase(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Procedure-targeted calls keep their name, as do unnamed calls and calls whose
            // routine name cannot be qualified.
            if (node.GetName() is not { } name ||
                ctx.GetFunctionPattern(GetDefinitionPatternKey(node)) is FunctionTargetTransformation.ToSsProcedure or FunctionTargetTransformation.ToJsProcedure ||
                !TSqlNameProvider.TryQualifyCalledRoutineName(ctx, name, out var qualified))
            {
                return node;
            }

            // Only the name is replaced; the existing argument list is reused.
            return node.Copy(qualified.ToNameExpr(), node.ArgumentList, ctx);
        }

        /// <summary>
        /// Gets the key under which the function's pattern is stored; a database-qualified key has its database part pruned.
        /// </summary>
        public static ISymbolKey GetDefinitionPatternKey(SqlFunctionExpr node)
        {
            // For example, a three-part key is pruned to two parts, while one- or two-part keys
            // are returned as created.
            var key = SqlSymbolKeyFactory.Instance.CreateKey(node);

            return key is IQualifiedSymbolKey { KeyCount: DatabaseQualifiedNamePartCount } databaseQualified
                ? databaseQualified.PruneParent()
                : key;
        }

        /// <summary>
        /// Whether the called function, or a database-qualified function reachable from the call, is an admitted query reader.
        /// </summary>
        private static bool ReachesAdmittedQueryReader(SqlFunctionExpr node, SqlFunctionExpr originalCall,
            Utils.ScalarUdfExpressionFold.ITSqlFunctionFoldAdmissions foldAdmissions, TSqlToSnowContext ctx)
        {
            if (foldAdmissions.IsAdmittedQueryReader(GetDefinitionPatternKey(node)))
            {
                return true;
            }

            // Without FunctionCallCycles this is false. Otherwise it checks every function
            // reachable from the callee, but only three-part keys, each pruned before the
            // admission check.
            return ctx.FunctionCallCycles is { } cycles &&
                   TSqlDecorations.TryGetUserFunctionCall(originalCall, ctx.ItemInstance, out var caller, out var callee) &&
                   cycles.GetReachableFunctions(callee).Any(function =>
                       function is IQualifiedSymbolKey { KeyCount: DatabaseQualifiedNamePartCount } qualified &&
                       foldAdmissions.IsAdmittedQueryReader(qualified.PruneParent()));
        }

        /// <summary>
        /// A null FunctionPattern or a procedure-target pattern gives false, so both EWI branches
        /// in NewNode need a non-procedure function pattern.
        /// </summary>
        private static bool IsEnclosedInFunction(TSqlToSnowContext ctx)
            => ctx.FunctionPattern?.Pattern is { } transformation &&
               transformation is not (FunctionTargetTransformation.ToSsProcedure or FunctionTargetTransformation.ToJsProcedure);
    }
}
