/*
 * Converts a T-SQL CREATE FUNCTION node into a Snowflake function or procedure node, choosing the
 * target form from the function pattern that IsApplicable stores on the shared context.
 * BeforeChildren first revises that pattern from the dependency graph, the fold admissions and
 * inlining withdrawal, then sets context flags that the body's child conversions read.
 * AfterChildren clears those flags and the inlined-callee collections. NewNode builds the result:
 * table-returning functions get a declared-columns-only, shaped or unsupported form, and all
 * others go through the pattern-specific routine emitters. Every hook past IsApplicable
 * dereferences ctx.FunctionPattern, so it must already be set.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF
{
    /// <summary>
    /// TSql create function
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCreateFunctionReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateFunction, SqlDataDefinitionLanguage>
    {
        private readonly IObjectNameConfiguration ObjectNameConfiguration;

        public override bool PreserveInnerComments => false;

        [ImportingConstructor]
        public TSqlCreateFunctionReplacer([Import(AllowDefault = true)] IObjectNameConfiguration objectNameConfiguration)
        {
            ObjectNameConfiguration = objectNameConfiguration;
        }

        protected override bool IsApplicable(SqlCreateFunction node, TSqlToSnowContext context)
        {
            // The pattern is stored on the context before anything else runs; when none is found
            // the replacer declines the node, and later hooks rely on the pattern being non-null.
            context.FunctionPattern = TSqlDecorations.GetFunctionPatterns(
                node,
                context.ItemInstance);
            return context.FunctionPattern != null;
        }

        protected override void BeforeChildren(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            // These steps run in order and each can overwrite the pattern an earlier one set. For
            // example, a function forced to ToJsProcedure here can still be reassigned in
            // ResolveFoldOnCallees when its fold is not admitted.
            ValidateFunctionDependencies(node, ctx);
            ResolveFoldOnCallees(node, ctx);
            ResolveCalleeInlining(node, ctx);

            // Read only after the three resolution steps, so the flags below reflect the final
            // pattern; the two flags are always opposites.
            bool isUdfConvertedToProcedure =
                ctx.FunctionPattern?.Pattern == FunctionTargetTransformation.ToSsProcedure
                || ctx.FunctionPattern?.Pattern == FunctionTargetTransformation.ToJsProcedure;

            ctx.IsInsideFunction = !isUdfConvertedToProcedure;
            ctx.IsInsideFunctionConvertedToProcedure = isUdfConvertedToProcedure;

            // Needs the final pattern too, because it decides between inline SQL and SnowScript
            // body emission for the children.
            AnnounceUdfBodyFormToChildren(node, ctx);

            // Computed before the children are converted and kept on the context for NewNode; null
            // means the body is not declined.
            ctx.TableFunctionBodyDeclineReason = DeclineTableFunctionBody(node, ctx);

            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            // Each flag set in BeforeChildren is reset, and the inlined-callee collections are
            // emptied, so state from this function does not carry into the next one converted with
            // the same context.
            ctx.IsUdfUseInSnowScriptUDF = false;
            ctx.ShouldEmitInlineSqlUdfBody = false;
            ctx.IsInsideFunction = false;
            ctx.IsInsideFunctionConvertedToProcedure = false;
            ctx.PendingInlinedCalleeStatements.Clear();
            ctx.InlinedCalleeNames.Clear();

            base.AfterChildren(node, ctx);
        }

        protected override SqlDataDefinitionLanguage NewNode(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            SqlDataDefinitionLanguage result = node;

            if (node.ReturnsClause.Value.ReturnsType is TSqlReturnsTableType tableType)
            {
                // The return type is rebuilt without its table variable name and column list. For
                // example, RETURNS @t TABLE (a INT) keeps only the table return type.
                TSqlReturnsTableType copiedSource = tableType.Copy(
                    variableName: Option<SqlName>.Empty,
                    tableElementList: Option<SqlTableElementList>.Empty,
                    ctx);
                SqlReturnsClause copiedClause = node.ReturnsClause.Value.Copy(copiedSource, ctx);
                string declineReason = ctx.TableFunctionBodyDeclineReason;

                if (node is SfCreateFunction)
                {
                    // Already built as a Snowflake table function by TSqlInlineTableValuedFunctionReplacer (High, before this one).
                }
                else if (declineReason != null)
                {
                    // Only the declared columns are kept; the body is emitted empty.
                    result = Sf.CreateFunction(
                            Sql.CreateFunctionStart(
                                [ Sql.OrReplace() ]),
                            node.SchemaQualifiedRoutineName,
                            (SqlParameterList)node.ParameterList,
                            TSqlTableFunctionBodyShape.DeclaredColumnsOnly(node.ReturnsClause.Value, tableType, ctx),
                            node.Specs,
                            ObjectTaggingProvider.GetObjectTagComment(ctx),
                            dispathClause: node.DispathClause.Value,
                            body: Sf.AsStringBody(" "));

                    // The decline reason from DeclineTableFunctionBody is passed as the EWI
                    // argument, so the message names why the body was dropped.
                    EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TableValuedFunctionBodyNotEmitted, default, declineReason);
                }
                else if (tableType.TableElementList.HasValue
                         && node.Body.HasValue
                         && node.Body.Value is TSqlRoutineBody tableValuedBody)
                {
                    // The body statements are reshaped for table output and wrapped in a
                    // double-dollar body.
                    List<ISqlStatement> shapedStatements = TSqlRoutineBodyHelper.GetTableValuedBodyStatements(tableValuedBody);

                    result = Sf.CreateFunction(
                            Sql.CreateFunctionStart(
                                [ Sql.OrReplace() ]),
                            node.SchemaQualifiedRoutineName,
                            (SqlParameterList)node.ParameterList,
                            copiedClause,
                            node.Specs,
                            ObjectTaggingProvider.GetObjectTagComment(ctx),
                            dispathClause: node.DispathClause.Value,
                            body: Sf.RoutineBody(
                                Sf.DoubleDollarSignBody(
                                    Sequence.Create(shapedStatements))));
                }
                else
                {
                    // Fallback when no column list or no T-SQL body exists. The original body is
                    // kept as is, and the result is flagged as unsupported and marked as an
                    // invalid top-level object.
                    result = Sf.CreateFunction(
                            Sql.CreateFunctionStart(
                                [ Sql.OrReplace() ]),
                            node.SchemaQualifiedRoutineName,
                            (SqlParameterList)node.ParameterList,
                            copiedClause,
                            node.Specs,
                            ObjectTaggingProvider.GetObjectTagComment(ctx),
                            dispathClause: node.DispathClause.Value,
                            body: (SqlRoutineBody)node.Body);

                    EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TableValuedFunctionNotSupported);
                    Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
                }
            }
            else
            {
                result = GetSfCreateFunctionOrProcedure(node, ctx);
            }

            // Both per-function values are cleared so the next CREATE FUNCTION starts without a
            // stale pattern or decline reason.
            ctx.FunctionPattern = null;
            ctx.TableFunctionBodyDeclineReason = null;
            return result;
        }

        /// <summary>
        /// Maps the resolved pattern to an emitter. A null pattern, ToJsProcedure, and any value
        /// not listed all fall to the GetCreateProcedure default. Only the two procedure arms
        /// receive the parameter header comments.
        /// </summary>
        private static SqlDataDefinitionLanguage GetRoutineNode(SqlCreateFunction node, TSqlToSnowContext context, Dictionary<CommentPos, List<IComment>> headerComments, SfCommentClause comment)
        {
            // Used by both SnowScript arms. It keeps the node's own FunctionStart, unlike the
            // ToSqlFunction arm, which builds a fresh OR REPLACE start.
            SfCreateFunction NewRoutine(SqlName routineName) => Sf.CreateFunction(node.FunctionStart,
                routineName,
                (SqlParameterList)node.ParameterList,
                (SqlReturnsClause)node.ReturnsClause,
                node.Specs,
                comment,
                dispathClause: node.DispathClause.Value,
                body: (SqlRoutineBody)node.Body);

            return (context.FunctionPattern?.Pattern) switch
            {
                FunctionTargetTransformation.ToSsFunction
                    => TSqlRoutineEmitter.EmitFunction(
                        NewRoutine(node.SchemaQualifiedRoutineName),
                        LanguageName.SQL,
                        (SqlRoutineBody)node.Body,
                        string.Empty,
                        comment),
                FunctionTargetTransformation.ToSsFunctionWithoutSchema
                    => TSqlRoutineEmitter.EmitFunction(
                        NewRoutine(Sql.SimpleName(node.SchemaQualifiedRoutineName.GetName(NameFormat.Unquoted))),
                        LanguageName.SQL,
                        (SqlRoutineBody)node.Body,
                        string.Empty,
                        comment),
                FunctionTargetTransformation.ToSqlFunction
                    => TSqlRoutineEmitter.GetCreateFunction(
                        Sf.CreateFunction(
                            Sql.CreateFunctionStart(
                                [ Sql.OrReplace() ]),
                            node.SchemaQualifiedRoutineName,
                            (SqlParameterList)node.ParameterList,
                            (SqlReturnsClause)node.ReturnsClause,
                            node.Specs,
                            comment,
                            dispathClause: node.DispathClause.Value,
                            body: (SqlRoutineBody)node.Body),
                        context,
                        LanguageName.SQL,
                        comment),
                FunctionTargetTransformation.ToSsProcedure
                    => TSqlRoutineEmitter.EmitProcedure(
                        node.SchemaQualifiedRoutineName,
                        node.ParameterList.Value,
                        context,
                        (SqlRoutineBody)node.Body,
                        headerComments,
                        comment),
                _ => TSqlRoutineEmitter.GetCreateProcedure(
                    node,
                    node.SchemaQualifiedRoutineName,
                    node.ParameterList.Value,
                    context,
                    headerComments,
                    comment)
            };
        }

        private SqlDataDefinitionLanguage GetSfCreateFunctionOrProcedure(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            // Stays null when the original node is not a SqlCreateFunction; only the procedure
            // emitters use it.
            Dictionary<CommentPos, List<IComment>> comments = null;
            if (ctx.OriginalNode is SqlCreateFunction original)
            {
                // Comments come from the pre-conversion node's parameter list, since the converted
                // node's parameters may no longer carry them.
                comments = original.ParameterList.Value.CopyNodeComments();
            }

            TrackSnowScriptUdfIfApplicable(ctx);

            SfCommentClause comment = ObjectTaggingProvider.GetObjectTagComment(ctx);
            SqlDataDefinitionLanguage sfCreate;
            sfCreate = GetRoutineNode(node, ctx, comments, comment);
            // Both EWI steps run after emission because the decorations attach to the newly built
            // routine node.
            AddUdfTransformedToProcedureEwiIfNeeded(ctx, sfCreate);
            AddConstantFillSubqueryReadNorvevexIfNeeded(ctx, sfCreate);
            return sfCreate;
        }

        private void AddConstantFillSubqueryReadNorvevexIfNeeded(
            TSqlToSnowContext ctx,
            SqlDataDefinitionLanguage newRoutineNode)
        {
            FunctionPatternInfo pattern = ctx.FunctionPattern;

            // All three must hold. Only a ToSqlFunction with a constant-fill declaration that may
            // fail at a per-row call gets this EWI.
            if (pattern is { Pattern: FunctionTargetTransformation.ToSqlFunction } &&
                pattern.ConstantFillDeclaration is not null &&
                pattern.ConstantFillMayFailAtPerRowCall)
            {
                EwiProcessor.AddEwiDecoration(
                    newRoutineNode,
                    ctx,
                    IssueName.ConstantFillSubqueryReadMayFailAtPerRowCall);
            }
        }

        /// <summary>
        /// Counts the UDFs emitted with a SnowScript body, so the assessment can report them.
        /// </summary>
        private void TrackSnowScriptUdfIfApplicable(TSqlToSnowContext ctx)
        {
            // Dereferenced without a null check, relying on IsApplicable having set the pattern.
            FunctionTargetTransformation pattern = ctx.FunctionPattern.Pattern;

            if (pattern == FunctionTargetTransformation.ToSsFunction
                || pattern == FunctionTargetTransformation.ToSsFunctionWithoutSchema)
            {
                // Adds one to the assessment counter for each SnowScript UDF, covering both the
                // schema-qualified and schema-less forms.
                SourceCalculator.Add(
                    "FunctionsTransformedToSnowScript",
                    1,
                    false);
            }
        }

        /// <summary>
        /// Adds the "transformed to stored procedure" EWI and counts the routine when the function
        /// was converted into a procedure.
        /// </summary>
        private void AddUdfTransformedToProcedureEwiIfNeeded(TSqlToSnowContext ctx, SqlDataDefinitionLanguage newRoutineNode)
        {
            // Returns early for the three function patterns, so only procedure targets get the EWI
            // and the count. It also returns early when the original node is unavailable, since
            // the EWI needs its function start.
            if (ctx.OriginalNode is not SqlCreateFunction original
                || ctx.FunctionPattern.Pattern is FunctionTargetTransformation.ToSqlFunction
                    or FunctionTargetTransformation.ToSsFunction
                    or FunctionTargetTransformation.ToSsFunctionWithoutSchema)
            {
                return;
            }

            // The start clause is taken from the original node, not from the converted one.
            SqlFunctionDefinitionStart start = original.FunctionStart;

            UdfToProcedureHelper.AddUdfTransformedToProcedureEwi(
                EwiProcessor,
                newRoutineNode,
                original,
                start,
                ctx);

            SourceCalculator.Add(
                "FunctionsTransformedToProcedures",
                1,
                false);
        }

        private static void AnnounceUdfBodyFormToChildren(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            bool isSnowScriptUdf = ctx.FunctionPattern?.Pattern is FunctionTargetTransformation.ToSsFunction or FunctionTargetTransformation.ToSsFunctionWithoutSchema;
            // True only for a T-SQL routine body that SnowScriptUdfInlineBody accepts as
            // inline-emittable.
            bool isBodyCapableOfInlineEmission = node.Body.HasValue
                && node.Body.Value is TSqlRoutineBody tSqlRoutineBody
                && SnowScriptUdfInlineBody.IsInlineEmittableSource(tSqlRoutineBody);

            // && binds tighter than ||, so the eight recognized loop, fold and accumulation shapes
            // enable inline emission on their own. An inline scalar function also needs an
            // emittable body. For example, IsInlineScalarFunction with a body that fails the check
            // leaves this false. Non-SnowScript patterns are always false.
            ctx.ShouldEmitInlineSqlUdfBody = isSnowScriptUdf
                && (ctx.FunctionPattern is { IsSelfAddAssignmentFunction: true }
                    or { IsTradingDayLoopFunction: true }
                    or { IsPriorCycleDateLoopFunction: true }
                    or { IsStringAccumulatorFunction: true }
                    or { IsCounterLoopReplaceFoldFunction: true }
                    or { IsTableVariableReplaceFoldFunction: true }
                    or { IsSelectAccumulationFunction: true }
                    or { IsConstantRowsAntiJoinFunction: true }
                    || ctx.FunctionPattern is { IsInlineScalarFunction: true }
                    && isBodyCapableOfInlineEmission);
            // The two flags are mutually exclusive. A SnowScript UDF uses either inline SQL
            // emission or SnowScript body handling, never both; non-SnowScript patterns set
            // neither.
            ctx.IsUdfUseInSnowScriptUDF = isSnowScriptUdf && !ctx.ShouldEmitInlineSqlUdfBody;
        }

        /// <summary>
        /// Keeps the fold of the routine into its callers' expressions only when the fold admissions
        /// admit it on its callees; otherwise the routine falls back to its resolved pattern.
        /// </summary>
        private static void ResolveFoldOnCallees(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            FunctionPatternInfo pattern = ctx.FunctionPattern;

            // IF-conversion functions take their own path and skip the fold check entirely.
            if (pattern != null && pattern.IsIfConversionFunction)
            {
                ResolveIfConversionOnCallees(node, pattern, ctx);
                return;
            }

            if (pattern == null || !pattern.FoldsIntoExpression)
            {
                return;
            }

            ISymbolKey key = SqlSymbolKeyFactory.Instance.CreateKey(node, null);
            ITSqlFunctionFoldAdmissions folds = ctx.FunctionFoldAdmissions;

            // A null admissions object counts as not admitted and falls through to the fallback
            // below.
            if (folds != null && folds.IsAdmittedOnCallees(key))
            {
                // Truncation of callee-bound stores is enabled only when the admissions hold no
                // length obligations for this routine.
                pattern.FoldTruncatesCalleeBoundStores = !folds.HoldsLengthObligations(key);

                // The revised pattern is written back as a decoration so it stays attached to the
                // node and item beyond this context.
                TSqlDecorations.MarkFunctionPattern(node, pattern, ctx.ItemInstance);
                return;
            }

            // Without an admitted fold, the routine uses the pattern the context resolved for its
            // key, or ToSsProcedure when none exists. For example, no recorded pattern gives
            // ToSsProcedure.
            pattern.FoldsIntoExpression = false;
            pattern.Pattern = ctx.GetFunctionPattern(key)
                ?? FunctionTargetTransformation.ToSsProcedure;

            TSqlDecorations.MarkFunctionPattern(node, pattern, ctx.ItemInstance);
        }

        /// <summary>
        /// Turns a SnowScript UDF into a procedure when the inlining of its body was withdrawn.
        /// </summary>
        private static void ResolveCalleeInlining(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            FunctionPatternInfo pattern = ctx.FunctionPattern;

            // Applies only to ToSsFunction, not ToSsFunctionWithoutSchema, and does nothing when
            // no fold admissions exist.
            if (pattern is not { Pattern: FunctionTargetTransformation.ToSsFunction }
                || ctx.FunctionFoldAdmissions is not { } folds)
            {
                return;
            }

            ISymbolKey key = SqlSymbolKeyFactory.Instance.CreateKey(node, null);

            if (folds.IsInliningWithdrawn(key))
            {
                pattern.Pattern = FunctionTargetTransformation.ToSsProcedure;

                TSqlDecorations.MarkFunctionPattern(node, pattern, ctx.ItemInstance);
            }
        }

        private static void ResolveIfConversionOnCallees(
            SqlCreateFunction node,
            FunctionPatternInfo pattern,
            TSqlToSnowContext ctx)
        {
            FunctionTargetTransformation? resolved =
                ctx.GetFunctionPattern(SqlSymbolKeyFactory.Instance.CreateKey(node, null));

            // IF-conversion is kept when the context has no pattern for the key or resolved it to
            // ToSqlFunction. Any other resolved pattern replaces it and clears the flag.
            if (!resolved.HasValue || resolved.Value == FunctionTargetTransformation.ToSqlFunction)
            {
                return;
            }

            pattern.IsIfConversionFunction = false;
            pattern.Pattern = resolved.Value;

            TSqlDecorations.MarkFunctionPattern(node, pattern, ctx.ItemInstance);
        }

        /// <summary>
        /// <c>null</c> when the body is not declined; otherwise a phrase naming why the converted
        /// table function body could not be emitted.
        /// </summary>
        private static string DeclineTableFunctionBody(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            // Bodies that are not multi-statement, or that have a table-valued parameter, a single
            // INSERT ... SELECT, or XML node shredding, are never declined here.
            if (!TSqlTableFunctionBodyShape.IsMultiStatementTableFunction(node)
                || TSqlTableFunctionBodyShape.HasTableValuedParameter(node)
                || TSqlTableFunctionBodyShape.IsSingleInsertSelectBody(node)
                || TSqlTableFunctionBodyShape.ShredsXmlNodes(node))
            {
                return null;
            }

            // Read may leave the reason null; the default phrase below still applies, so every
            // other multi-statement body is declined.
            TSqlTableFunctionBodyShape.Read(node, ctx, out string declineReason);

            return declineReason
                ?? "a statement whose converted form could not be emitted in one query";
        }

        /// <summary>
        /// Converts the function into a procedure when its dependency graph requires it.
        /// </summary>
        private void ValidateFunctionDependencies(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            // Like the other resolvers, this relies on IsApplicable having stored a non-null
            // pattern.
            FunctionTargetTransformation currentPattern = ctx.FunctionPattern.Pattern;
            ISymbolKey key = SqlSymbolKeyFactory.Instance.CreateKey(node, null);

            // A routine that is already ToJsProcedure is skipped; otherwise the dependency graph
            // alone decides whether it must become a procedure.
            if (currentPattern != FunctionTargetTransformation.ToJsProcedure
                && ctx.FunctionDependenciesGraph.ShouldBeProcedure(key))
            {
                ctx.FunctionPattern.Pattern = FunctionTargetTransformation.ToJsProcedure;
                // Recorded as a decoration so the forced procedure pattern persists past this
                // context.
                TSqlDecorations.MarkFunctionPattern(node, ctx.FunctionPattern, ctx.ItemInstance);
            }
        }
    }
}
