/*
 * Chooses how a scalar T-SQL function body becomes a Snowflake query, trying strategies in a fixed
 * order and stopping at the first one that emits. The order is expression folding, if-conversion,
 * cursor fetch, a basic return without WITH, flat lookup, the returned expression alone under
 * variable inlining, and finally a WITH whose CTEs hold the body statements and whose SELECT holds
 * the return. The strategies communicate through the shared context: flags and scopes such as
 * VariableInlining, EmitsReturnedExpressionAlone, FoldScope and VariableEntryValues are set here,
 * read by the emitters, and cleared again either here or in AfterChildren.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.ConstantFill;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SplitFill;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCursorFetch;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfFlatLookup;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionBodyTransformer : TSqlBaseTransformer<TSqlRoutineBody, TSqlFunctionToSqlContext>
{
    /// <summary>
    /// Used twice on the fallback path: once to choose between inlining and the CTE form, and again
    /// after the CTEs are emitted so the return statement is built from that second analysis.
    /// </summary>
    private readonly ITSqlFunctionVariableInliningAnalyzer inliningAnalyzer;
    private readonly TSqlToSnowNameTransformer nameTransformer;

    [ImportingConstructor]
    public TSqlFunctionBodyTransformer(
        ITSqlFunctionVariableInliningAnalyzer inliningAnalyzer,
        TSqlToSnowNameTransformer nameTransformer)
    {
        this.inliningAnalyzer = inliningAnalyzer;
        this.nameTransformer = nameTransformer;
    }

    protected override void Transform(TSqlRoutineBody node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // Builds a plain SELECT whose columns are filled by CreateReturnStatement from the current
        // context state. The flat-lookup path and the inlining cases that cannot use CTEs both
        // rely on it.
        void EmitReturnedExpressionAlone()
        {
            var selectBuilder = new SqlSelect.Builder();
            var selectBodyBuilder = selectBuilder.GetSelectBodyBuilder<TSqlSelectBody, TSqlSelectBody.Builder>(
                TSqlSelectBody.Factory);

            TSqlScalarFunctionReturnEmitter.CreateReturnStatement(ctx, selectBodyBuilder);

            target.AddWithBuilder<SqlSelect, SqlSelect.Builder>(selectBuilder);
        }

        // Clears the per-body state on the shared context before any strategy runs, so no strategy
        // reads flags left over from another function body. The constant-fill scope is rebuilt for
        // each body.
        ctx.VariableInlining = null;
        ctx.EmitsReturnedExpressionAlone = false;
        ctx.ConstantFillScope = TSqlTableVariableConstantFillScope.For(ctx, this.nameTransformer);

        // Not every single-exit UDF can be inlined; these specific patterns 
        // fold body into the returned expression before variable inlining or CTE emission is considered.
        if (ctx.FunctionPattern.FoldsIntoExpression)
        {
            // The split-fill scope exists only while the fold emitter runs. It is cleared right
            // afterwards whether or not folding succeeded.
            ctx.SplitFillScope = TSqlTableVariableSplitFillScope.For(ctx);
            SqlExpr? foldedExpression = TSqlScalarUdfFoldEmitter.Emit(node, ctx);
            ctx.SplitFillScope = null;

            // A null result means this body could not be folded, so control falls through to the
            // next strategies.
            if (foldedExpression is not null)
            {
                ctx.EmitsReturnedExpressionAlone = true;
                var selectBuilder = new SqlSelect.Builder();
                var foldSelectBodyBuilder = selectBuilder.GetSelectBodyBuilder<TSqlSelectBody, TSqlSelectBody.Builder>(
                    TSqlSelectBody.Factory);

                foldSelectBodyBuilder.ColumnsBuilder.Add(foldedExpression);

                target.AddWithBuilder<SqlSelect, SqlSelect.Builder>(selectBuilder);
                return;
            }
        }

        // Both the if-conversion flag and a non-null return type are required. If the reader
        // returns no program, the later strategies are tried.
        if (ctx.FunctionPattern is
            {
                IsIfConversionFunction: true,
                IfConversionReturnType: { } ifReturnType
            })
        {
            var ifProgram = TSqlIfConversionReader.Read(
                node,
                ctx.FunctionPattern.IfConversionParameterTypes!,
                ifReturnType);

            if (ifProgram is not null)
            {
                // The maps are static analysis that the if program was built from, so they
                // are presented only while it is emitted.
                ctx.IfConversionScopeReplay = TSqlIfConversionScopeReplay.For(node, ctx);
                // The finally block removes the replay scope even if emission throws, so it never
                // outlives the if-program emission.
                try
                {
                    target.AddNode<SqlSelect>(TSqlIfConversionEmitter.Emit(ifProgram, ctx));
                }
                finally
                {
                    ctx.IfConversionScopeReplay = null;
                }

                return;
            }
        }

        if (ctx.FunctionPattern is { IsCursorFetchFunction: true } cursorFetchPattern)
        {
            var selectBuilder = TSqlCursorFetchEmitter.Emit(node, cursorFetchPattern, this.EwiProcessor, ctx);
            target.AddNode<SqlSelect>(selectBuilder);
            return;
        }

        // When this pattern matches, the return scenario is emitted directly into the target with
        // no WITH clause, and inlining analysis is skipped.
        if (ctx.FunctionPattern.HasBasicDoubleReturn)
        {
            TSqlScalarFunctionReturnEmitter.CreateBaseScenarioWithoutWith(ctx, target);
            return;
        }

        ctx.VariableInlining = this.inliningAnalyzer.Analyze(node, ctx);

        // Flat lookup is tried only when inlining was not chosen. A null analysis result counts as
        // not inlining.
        if (!(ctx.VariableInlining?.ShouldInline ?? false))
        {
            var foldEmitted = TryEmitFlatLookupQuery();
            if (foldEmitted)
            {
                return;
            }
        }

        // The flag is true whenever inlining was chosen. In that case, if none of the three CTE
        // problems below applies, the CTE path still runs with the flag set.
        ctx.EmitsReturnedExpressionAlone = ctx.VariableInlining?.ShouldInline ?? false;
        if (ctx.VariableInlining is { ShouldInline: true } inliningInfo)
        {
            // In case the rendered constant CTEs cannot be called, read themselves
            // or read a lookup through ANY_VALUE, we just emit the
            // returned expression alone.
            if (inliningInfo.CteRenderingIsNotCallable ||
                inliningInfo.CteRenderingReadsItself ||
                inliningInfo.ReadsLookupThroughAnyValue)
            {
                EmitReturnedExpressionAlone();
                return;
            }
        }

        // Entry values are saved before the inlining info is cleared, so the CTE transformations
        // can still read them. AfterChildren clears them.
        ctx.VariableEntryValues = ctx.VariableInlining?.EntryValues;
        ctx.VariableInlining = null; // Reset to avoid affecting the CTE transformations that may happen

        // This is to transfer the comments from declaration variables to the CTEs
        var declareComments = AddDeclareVariableComments(node.Statements);
        var commentsBuilder = new SqlWithCte.Builder()
            .AddOriginalComments<SqlWithCte.Builder, SqlWithCte>(declareComments, JSLanguageServices.Instance);
        var selectBodyBuilder =
            commentsBuilder.GetStatementBuilder<SqlSelect, SqlSelect.Builder>(SqlSelect.Factory)
                .GetSelectBodyBuilder<TSqlSelectBody, TSqlSelectBody.Builder>(TSqlSelectBody.Factory);

        // Body statements become the WITH clause's CTEs while VariableInlining is null. The
        // analyzer then runs again on the same node, and its result is what CreateReturnStatement
        // reads.
        node.Statements.SetTarget(commentsBuilder.CTEsBuilder, ctx);

        ctx.VariableInlining = this.inliningAnalyzer.Analyze(node, ctx);
        TSqlScalarFunctionReturnEmitter.CreateReturnStatement(ctx, selectBodyBuilder);

        target.AddWithBuilder<SqlWithCte, SqlWithCte.Builder>(commentsBuilder);

        // Returns false to let the CTE path run whenever one of three conditions fails: the lookup
        // shape cannot be read, it was read from a function with several returns, or its return is
        // not the same object as the pattern's main return. It also returns false when the store
        // check or the emitter rejects the shape. On success it installs the fold scope and emits
        // the returned expression alone.
        bool TryEmitFlatLookupQuery()
        {
            var shape = ctx.FunctionPattern is { HasMultipleReturnStatements: false }
                ? TSqlScalarUdfFlatLookupShape.Read(node)
                : null;
            if (shape is null || !ReferenceEquals(shape.Return, ctx.FunctionPattern.MainReturnStatement))
            {
                return false;
            }

            if (!TSqlScalarUdfFlatLookupStoreChecker.StoresFaithfully(shape, ctx.SymbolResolver))
            {
                return false;
            }

            var foldScope = TSqlScalarUdfFlatLookupEmitter.Emit(shape, ctx, this.EwiProcessor);
            if (foldScope is null)
            {
                return false;
            }

            ctx.VariableInlining = null;
            ctx.EmitsReturnedExpressionAlone = false;
            ctx.FoldScope = foldScope;
            EmitReturnedExpressionAlone();
            return true;
        }
    }

    protected override void AfterChildren(TSqlRoutineBody node, TSqlFunctionToSqlContext ctx)
    {
        // Reporting runs before FoldScope and VariableEntryValues are cleared, because both are
        // context state this body set.
        UncarriedVariableValueReporter.ReportObservableValues(ctx);
        ctx.FoldScope = null;
        ctx.VariableEntryValues = null;
        base.AfterChildren(node, ctx);
    }

    /// <summary>
    /// Collects comments only from statements wrapping a DECLARE and merges them into one
    /// position-keyed dictionary. The result is empty when the body declares nothing.
    /// </summary>
    private Dictionary<CommentPos, List<IComment>> AddDeclareVariableComments(Sequence<ISqlStatement> statements)
    {
        var declareComments = new Dictionary<CommentPos, List<IComment>>();

        foreach (var statement in statements)
        {
            if (statement is not TSqlStat { Stat: SqlDeclareStatement declareStatement })
            {
                continue;
            }

            var copiedComments = CommentUtils.CopyNodeComments(declareStatement);
            TSqlRoutineEmitter.MergeComments(ref declareComments, copiedComments);
        }

        return declareComments;
    }
}
