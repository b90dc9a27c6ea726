/*
 * Replaces a T-SQL routine body with a Snowflake routine body when the function's classified
 * pattern targets a Snowflake Scripting function and the function does not return a table with a
 * declared column list. BeforeChildren records a forward-GOTO skip claim on the shared context
 * and, when that claim is empty and the node applies, a batch-exit label claim. NewNode then emits
 * the body and resets the exit-label claim in a finally block. Emission tries specialized shape
 * builders in a fixed order and falls back to a scripting block or an inline SQL body. Several
 * builders clear the context's pending scripting declarations on success, and failed shapes leave
 * an EWI decoration on the fallback.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces T-SQL function bodies with Snowflake routine bodies.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSFunctionBodyReplacer : TSqlSingleReplaceAstDelegate<TSqlRoutineBody, SqlRoutineBody, TSqlToSnowContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so it may be null; EmitScriptingBody then gets a null
        /// declare section.
        /// </summary>
        private readonly ITSqlDeclareStatementProvider TSqlDeclareStatementProvider;
        /// <summary>
        /// Translates T-SQL parameter and variable names for the shape builders, always called here
        /// with false and null as its last two arguments.
        /// </summary>
        private readonly Utils.ITSqlProcedureVariableTransformationProvider variableTransformationProvider;

        public override PriorityLevel SCPriority => PriorityLevel.Custom;

        [ImportingConstructor]
        public TSqlToSSFunctionBodyReplacer(
            [Import(AllowDefault = true)] ITSqlDeclareStatementProvider tSqlDeclareStatementProvider,
            Utils.ITSqlProcedureVariableTransformationProvider variableTransformationProvider)
        {
            this.TSqlDeclareStatementProvider = tSqlDeclareStatementProvider;
            this.variableTransformationProvider = variableTransformationProvider;
        }

        protected override void BeforeChildren(TSqlRoutineBody node, TSqlToSnowContext ctx)
        {
            // When the function carries no goto claim, None is stored, so the IsEmpty check below
            // and the later MarkUnconsumedJumps call never see null.
            ctx.GotoForwardSkipClaim = TSqlDecorations.GetFunctionGotoClaim(node, ctx.ItemInstance)
                ?? Procedure.SnowScript.Utils.TSqlForwardGotoSkipClaim.None;
            // An exit-label claim is collected only when no forward-skip claim exists and the node
            // will actually be replaced.
            if (ctx.GotoForwardSkipClaim.IsEmpty && IsApplicable(node, ctx))
            {
                ctx.GotoExitLabelClaim = TSqlBatchExitLabelShape.CollectForFunctionBody(
                    GetTopLevelStatements(node));
            }

            // The claims are set before the base call so they are already on the context when
            // children and NewNode run.
            base.BeforeChildren(node, ctx);
        }

        /// <summary>
        /// Returns the anchoring level for the label/<c>GOTO</c> scan: the compound's own statements
        /// when the whole routine body is exactly one terminated compound block, otherwise
        /// the body's top-level statements.
        /// </summary>
        private static IEnumerable<ISqlStatement> GetTopLevelStatements(TSqlRoutineBody node)
        {
            // Example: a body made of one terminated BEGIN...END block scans the block's inner
            // statements; a body with two top-level statements scans those two directly.
            return node.Statements.Count == 1
                && node.Statements[0] is ISqlStatementWithTermination terminated
                && terminated.GetStatement() is SqlCompoundStat compound
                ? compound.Statements
                : node.Statements;
        }

        protected override bool IsApplicable(TSqlRoutineBody node, TSqlToSnowContext context)
        {
            // A missing FunctionPattern gives a null pattern, which fails the check below and
            // returns false.
            FunctionTargetTransformation? t = context.FunctionPattern?.Pattern;
            if (t is not (FunctionTargetTransformation.ToSsFunction
                or FunctionTargetTransformation.ToSsFunction
                or FunctionTargetTransformation.ToSsFunctionWithoutSchema))
            {
                return false;
            }

            // The first parent is taken as the CREATE FUNCTION; a table-returning function with a
            // declared column list is not replaced here.
            if ((context.GetParents().FirstOrDefault() as SqlCreateFunction)?.ReturnsClause is { HasValue: true } returnsClause
                && returnsClause.Value.ReturnsType is TSqlReturnsTableType { TableElementList.HasValue: true })
            {
                return false;
            }

            return true;
        }

        protected override SqlRoutineBody NewNode(TSqlRoutineBody node, TSqlToSnowContext ctx)
        {
            // The finally runs whether emission returns or throws, so the exit-label claim never
            // outlives this node.
            try
            {
                return EmitRoutineBody(node, ctx);
            }
            finally
            {
                // Drop any unconsumed claim so a later replacement does not pick it up.
                ctx.GotoExitLabelClaim = TSqlBatchExitLabelClaim.None;
            }
        }

        private SqlRoutineBody EmitRoutineBody(TSqlRoutineBody node, TSqlToSnowContext ctx)
        {
            FunctionPatternInfo? info = ctx.FunctionPattern;
            // Shapes are checked in order and the first match wins; a body with both a prior-cycle
            // and a trading-day shape only gets the prior-cycle builder.
            if (info?.PriorCycleDateLoopShape is TSqlPriorCycleDateLoopShape shape)
            {
                return EmitPriorCycleDateBody(node, shape, ctx);
            }

            // For the table-variable fold, pending declarations and DROP TABLE statements are
            // cleared before the body is built from the shape and the translated parameter name.
            if (info?.TableVariableReplaceFoldShape is { Parameter: TSqlAtNameExpr parameter } foldShape)
            {
                ctx.SnowScriptProcedureDeclarations?.Clear();
                ctx.DropTableStatements?.Clear();
                return TSqlTableVariableReplaceFoldUdf.BuildBody(
                    foldShape,
                    variableTransformationProvider.TransformTSqlName(parameter, ctx, false, null));
            }

            if (info?.TradingDayLoopShape is not TSqlTradingDayLoopShape tradingDayLoop)
            {
                return EmitBody(node, ctx);
            }

            // The builder may return null; the body then goes through the general path and is
            // marked with TradingDayLoopNotTransformed.
            SqlRoutineBody? routineBody = TSqlTradingDayLoopUdf.BuildBody(
                tradingDayLoop,
                node,
                name => variableTransformationProvider.TransformTSqlName(name, ctx, false, null));
            if (routineBody is not null)
            {
                ctx.SnowScriptProcedureDeclarations?.Clear();
                return routineBody;
            }

            SqlRoutineBody fallback = EmitBody(node, ctx);
            EwiProcessor.AddEwiDecoration(fallback, ctx, IssueName.TradingDayLoopNotTransformed);
            return fallback;
        }

        private SqlRoutineBody EmitPriorCycleDateBody(
            TSqlRoutineBody node,
            TSqlPriorCycleDateLoopShape shape,
            TSqlToSnowContext ctx)
        {
            // Same success/fallback contract as the trading-day builder, but this one also
            // receives the item instance.
            SqlRoutineBody? routineBody = TSqlPriorCycleDateLoopUdf.BuildBody(
                shape,
                node,
                name => variableTransformationProvider.TransformTSqlName(name, ctx, false, null),
                ctx.ItemInstance);
            if (routineBody is not null)
            {
                ctx.SnowScriptProcedureDeclarations?.Clear();
                return routineBody;
            }

            SqlRoutineBody fallback = EmitBody(node, ctx);
            EwiProcessor.AddEwiDecoration(fallback, ctx, IssueName.PriorCycleDateLoopNotTransformed);
            return fallback;
        }

        private SqlRoutineBody EmitBody(TSqlRoutineBody node, TSqlToSnowContext ctx)
        {
            // The single-compound unwrap mirrors GetTopLevelStatements, so the builders see the
            // statements inside BEGIN...END rather than the block itself.
            Sequence<ISqlStatement> statementList = node.GetStatementsFromSf();
            Sequence<ISqlStatement> bodyStatements;
            if (statementList.Count == 1 && statementList[0] is ISqlStatementWithTermination terminated
                && terminated.GetStatement() is SqlCompoundStat compoundStat)
            {
                bodyStatements = compoundStat.Statements;
            }
            else
            {
                bodyStatements = statementList;
            }

            // The string accumulator is tried before flattening or call rewriting, so it works on
            // the unmodified statements.
            SqlRoutineBody? accumulatorBody = TryBuildStringAccumulatorBody(bodyStatements, ctx);
            if (accumulatorBody is not null)
            {
                return accumulatorBody;
            }

            if (ctx.IsUdfUseInSnowScriptUDF)
            {
                // Each rewriter returning null leaves the current statements unchanged.
                bodyStatements = SnowScriptUdfConditionalBlockFlattener.Rewrite(bodyStatements) ?? bodyStatements;
            }

            // Call rewriting is limited to these two targets, while IsApplicable also admits the
            // same set.
            if (ctx.FunctionPattern?.Pattern is FunctionTargetTransformation.ToSsFunction or FunctionTargetTransformation.ToSsFunctionWithoutSchema)
            {
                bodyStatements = SnowScriptUdfCallRewriter.Rewrite(bodyStatements, ctx) ?? bodyStatements;
            }

            // The self-add, counter-loop and select-accumulation builders each fall through to the
            // next check when they return null.
            if (ctx.FunctionPattern is { IsSelfAddAssignmentFunction: true })
            {
                SqlRoutineBody? selfAddBody = TSqlSelfAddAssignmentUdf.BuildBody(bodyStatements);
                if (selfAddBody is not null)
                {
                    return selfAddBody;
                }
            }

            if (ctx.FunctionPattern is { IsCounterLoopReplaceFoldFunction: true })
            {
                SqlRoutineBody? counterLoopBody = TSqlCounterLoopReplaceFoldUdf.BuildBody(bodyStatements);
                if (counterLoopBody is not null)
                {
                    return counterLoopBody;
                }
            }

            if (ctx.FunctionPattern is { IsSelectAccumulationFunction: true })
            {
                SqlRoutineBody? selectAccumulationBody = TSqlSelectAccumulationUdf.BuildBody(bodyStatements, ctx);
                if (selectAccumulationBody is not null)
                {
                    ctx.SnowScriptProcedureDeclarations?.Clear();
                    return selectAccumulationBody;
                }
            }

            // The anti-join path needs non-null statements; a null list goes straight to the
            // scripting body.
            if (ctx.FunctionPattern is { IsConstantRowsAntiJoinFunction: true } && bodyStatements is not null)
            {
                return EmitConstantRowsAntiJoinBody(bodyStatements, ctx);
            }

            return EmitScriptingBody(bodyStatements, ctx);
        }

        /// <summary>
        /// Emits the body as a Snowflake Scripting block, or as an inline SQL UDF body when allowed.
        /// </summary>
        private SqlRoutineBody EmitScriptingBody(Sequence<ISqlStatement>? bodyStatements, TSqlToSnowContext ctx)
        {
            // Exit-label jumps are rewritten first, so forward-skip marking only sees jumps the
            // rewrite left in place.
            bodyStatements = RewriteExitLabelJumps(bodyStatements, ctx);
            TSqlForwardGotoSkipShape.MarkUnconsumedJumps(bodyStatements, ctx, EwiProcessor, ctx.GotoForwardSkipClaim);
            List<ISqlStatement>? statements = null;
            // The statement list for the declare provider is built only for scripting output; for
            // inline bodies the provider gets null.
            if (bodyStatements is not null && !ctx.ShouldEmitInlineSqlUdfBody)
            {
                statements = bodyStatements.ToList();
            }

            SqlDeclareStatement? declareSection = TSqlDeclareStatementProvider?.GetSnowScriptDeclareStatement(ctx, statements);
            bodyStatements = TSqlToSSCursorUtils.WithAnchoredRemovalNotes(bodyStatements, statements);
            // An inline body is tried after the declare section is known, because the inline check
            // takes that section into account.
            SqlRoutineBody? inlineBody = GetInlineSqlUdfBody(bodyStatements, declareSection, ctx);
            if (inlineBody is not null)
            {
                return inlineBody;
            }

            // Otherwise the declarations and statements are wrapped in a terminated compound block
            // inside a $$-delimited body.
            SfCompoundStat compound = Sf.CompoundStat(declareSection, bodyStatements, null, null);
            SfStat statement = Sf.Stat(compound, true);
            return Sf.RoutineBody(Sf.DoubleDollarSignBody(new ISqlStatement[] { statement }));
        }

        /// <summary>
        /// Emits the constant-rows anti-join body, falling back to the scripting body
        /// with an EWI when the shape cannot be built.
        /// </summary>
        private SqlRoutineBody EmitConstantRowsAntiJoinBody(Sequence<ISqlStatement> bodyStatements, TSqlToSnowContext ctx)
        {
            // A successful anti-join body is also marked with an EWI, so both outcomes carry a
            // note.
            SqlRoutineBody? antiJoinBody = TSqlConstantRowsAntiJoinUdf.BuildBody(
                bodyStatements,
                ctx.CurrentItem.SourceBuilder);
            if (antiJoinBody is not null)
            {
                ctx.SnowScriptProcedureDeclarations?.Clear();
                EwiProcessor.AddEwiDecoration(antiJoinBody, ctx, IssueName.ConstantRowsAntiJoinTransformed);
                return antiJoinBody;
            }

            // The fallback reuses the scripting path, including exit-label rewriting and the
            // inline check.
            SqlRoutineBody fallback = EmitScriptingBody(bodyStatements, ctx);
            EwiProcessor.AddEwiDecoration(fallback, ctx, IssueName.ConstantRowsAntiJoinNotTransformed);
            return fallback;
        }

        /// <summary>
        /// If the body contains the batch-exit <c>GOTO</c>/label pattern, rewrites it;
        /// otherwise marks the unconsumed jumps.
        /// </summary>
        private Sequence<ISqlStatement>? RewriteExitLabelJumps(
            Sequence<ISqlStatement>? bodyStatements, TSqlToSnowContext ctx)
        {
            if (bodyStatements is null)
            {
                return null;
            }

            // Rewrite works on a list copy; a non-null result means the claimed pattern was
            // rewritten and is turned back into a Sequence.
            var current = bodyStatements.ToList();
            var rewritten = TSqlBatchExitLabelShape.Rewrite(current, ctx.GotoExitLabelClaim, ctx.ItemInstance);
            if (rewritten is not null)
            {
                return Sequence.Create(rewritten.ToArray());
            }

            // When nothing was rewritten, the original statements are marked against the claim and
            // returned unchanged.
            TSqlBatchExitLabelShape.MarkUnconsumed(
                bodyStatements, ctx, EwiProcessor, ctx.GotoExitLabelClaim);
            return bodyStatements;
        }

        /// <summary>
        /// Emits the string-accumulator shape as a SnowScript UDF body. Returns
        /// null when the function's pattern classifier did not register a
        /// TSqlStringAccumulatorShape or when the body cannot be built from the shape.
        /// </summary>
        private SqlRoutineBody? TryBuildStringAccumulatorBody(
            Sequence<ISqlStatement>? bodyStatements,
            TSqlToSnowContext ctx)
        {
            // Returns null both when no shape is registered and when there are no statements, so
            // EmitBody continues with the other shapes.
            if (ctx.FunctionPattern is not { StringAccumulatorShape: { } stringAccumulatorShape } || bodyStatements is null)
            {
                return null;
            }

            var builtBody = TSqlStringAccumulatorUdf.BuildBody(
                stringAccumulatorShape,
                bodyStatements,
                ctx.SnowScriptProcedureDeclarations);
            if (builtBody is null)
            {
                // On failure each SELECT, found by unwrapping each statement, is marked with
                // StringAccumulatorNotTransformed before returning null.
                foreach (var select in bodyStatements
                    .Select(statement => statement.GetStatement())
                    .OfType<SqlSelect>())
                {
                    EwiProcessor.AddEwiDecoration(
                        select,
                        ctx,
                        IssueName.StringAccumulatorNotTransformed);
                }

                return null;
            }

            ctx.SnowScriptProcedureDeclarations?.Clear();
            // The WithoutTally and TallyRowCount notes are exclusive: an initialized shape with no
            // tally row count gets the first, and any shape with a tally row count gets the
            // second.
            if (stringAccumulatorShape.IsInitialized && !stringAccumulatorShape.TallyRowCount.HasValue)
            {
                EwiProcessor.AddEwiDecoration(
                    builtBody, ctx, IssueName.StringAccumulatorWithoutTally);
            }

            // The information-schema note is independent and can appear with either tally note.
            if (stringAccumulatorShape.ReadsInformationSchemaColumns)
            {
                EwiProcessor.AddEwiDecoration(
                    builtBody, ctx, IssueName.StringAccumulatorReadsInformationSchema);
            }

            if (stringAccumulatorShape.TallyRowCount.HasValue)
            {
                EwiProcessor.AddEwiDecoration(
                    builtBody, ctx, IssueName.StringAccumulatorTallyRowCount);
            }

            return builtBody;
        }

        /// <summary>
        /// The inline body is emitted only when the flag is set, an inline return value is found
        /// and that value is not null; the body is that one statement, possibly cast.
        /// </summary>
        private static SqlRoutineBody? GetInlineSqlUdfBody(Sequence<ISqlStatement>? bodyStatements, SqlDeclareStatement? declareSection, TSqlToSnowContext ctx)
            => ctx.ShouldEmitInlineSqlUdfBody
                && SnowScriptUdfInlineBody.TryGetInlineReturnValue(bodyStatements, declareSection, out var returnValue)
                && returnValue is not null
                ? Sf.RoutineBody(Sf.DoubleDollarSignBody(new ISqlStatement[] { CastToBooleanIfBitReturn(returnValue, ctx) }))
                : null;

        /// <summary>
        /// Only expression statements are cast; any other statement is returned unchanged even for
        /// a BIT return.
        /// </summary>
        private static ISqlStatement CastToBooleanIfBitReturn(ISqlStatement returnValueStatement, TSqlToSnowContext ctx)
            => IsBitScalarReturn(ctx) && returnValueStatement is SqlExpr expr
                ? Sql.CastSpecification(Sql.CastOperand(expr), Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean))))
                : returnValueStatement;

        /// <summary>
        /// True only when the direct parent CREATE FUNCTION has a returns clause whose scalar data
        /// type is BIT.
        /// </summary>
        private static bool IsBitScalarReturn(TSqlToSnowContext ctx)
            => (ctx.GetParents().FirstOrDefault() as SqlCreateFunction)?.ReturnsClause is { HasValue: true } returnsClause
                && returnsClause.Value.ReturnsType is SqlReturnsDataType { DataType.Value: SqlType.Bit };
    }
}
