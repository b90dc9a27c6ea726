/*
 * Decides how each CREATE FUNCTION node is rewritten during preprocessing. BeforeChildren and
 * ExitNode reset the per-function flags on the shared context. Visit runs the pattern check over
 * the body and then picks a target transformation through a fixed cascade of shape recognizers and
 * fold admissions. The chosen target and the shape facts are decorated onto the node through
 * TSqlDecorations and also stored in the context's per-symbol target map. When the context carries
 * a dependency graph, the pattern is added to it. When it also carries fold admissions, facts
 * about the function as a callee or an inlining caller are recorded for other functions to
 * consult.
 */
using System.Collections;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.ChainWalk;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCursorFetch;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfSplitFill;
using Miberia.Transact.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using IFunctionSymbol = Miberia.AnsiSql.SymbolTable.Interfaces.IFunctionSymbol;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.CreateStatementsPreprocess;

/// <summary>
/// Taking a SqlCreateFunction node as input, analyzes the body by counting how many times each target-specific pattern is found.
/// Based on analysis, a target transformation type is assigned through TSqlDecorations.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCreateFunctionPreprocess : BaseSearchAstDelegate<SqlCreateFunction,
    TSqlPreProcessContext>
{
    /// <summary>
    /// Null when no configuration is exported, because the import allows a default. In that case
    /// CanRemoveDefaultSchema returns false for every function.
    /// </summary>
    private readonly IObjectNameConfiguration? ObjectNameConfiguration;

    /// Nesting cap on an `if`-chain rendered as one unfolded branch tree.
    private const int MaxUnfoldedIfNestingLevel = 1;

    /// <summary>
    /// The one extra if-nesting depth accepted beyond MaxUnfoldedIfNestingLevel. It passes only
    /// where the chain folds into a nested CASE. For example, depth 2 passes only when
    /// FoldsIntoNestedCase holds, and depth 3 never passes that test.
    /// </summary>
    private const int NestedCaseIfNestingLevel = 2;

    /// <summary>
    /// The configuration parameter may receive null because of AllowDefault, which is why the field
    /// is nullable.
    /// </summary>
    [ImportingConstructor]
    public TSqlCreateFunctionPreprocess([Import(AllowDefault = true)] IObjectNameConfiguration objectNameConfiguration)
    {
        ObjectNameConfiguration = objectNameConfiguration;
    }

    /// <summary>
    /// Resets the context flags to their defaults: no row count, no self assignment, both UDF
    /// targets allowed, no unresolved call and an empty unsupported-element list. Visit later reads
    /// these flags. ExitNode performs the same reset, so one function's flags never carry into the
    /// next.
    /// </summary>
    protected override void BeforeChildren(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        ctx.HasRowCount = false;
        ctx.HasSelfAssignment = false;
        ctx.ToSnowScriptUdf = true;
        ctx.ToSqlExpressionUdf = true;
        ctx.HasUnresolvedFunctionCall = false;
        ctx.UnsupportedSsUdfElements = [];

        // Outside SnowScript migration no early pattern is marked, so the string accumulator shape
        // that CreateFunctionPatternInformation reads back is null.
        if (!ctx.ShouldMigrateToSnowScript)
        {
            return;
        }

        // This early mark exists only to carry the string accumulator shape.
        // CreateFunctionPatternInformation reads it back through GetFunctionPatterns before
        // building the full pattern info.
        TSqlDecorations.MarkFunctionPattern(node, new FunctionPatternInfo
        {
            StringAccumulatorShape = TSqlStringAccumulatorUdf.RecognizeSource(node, ctx),
        }, ctx.ItemInstance);
    }

    protected override void Visit(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        TSqlFunctionParameterChecker parameterChecker = new();
        // The parameter checker is handed to the pattern check and analyzed afterwards, so both
        // objects share it. The check is seeded with the context's flags, the table-variable
        // constant fill and the declared parameter types.
        TSqlCreateFunctionPatternCheck patternCheck = new(parameterChecker)
        {
            HasRowCount = ctx.HasRowCount,
            HasSelfAssignment = ctx.HasSelfAssignment,
            ConstantFill = ctx.GetTableVariableConstantFill(node),
            ParameterTypes = TSqlDeclaredParameterTypeReader.Read(node)
        };

        // When the body fails analysis, the node keeps only the early mark. No variable types are
        // marked, and nothing reaches the graph or the fold admissions.
        if (!patternCheck.AnalyzeQuery(node))
        {
            return;
        }

        // Recognition alone never moves a body rewrite: only this layer, which has resolved the queries,
        // may free an assignment whose READ a CTE-hoist-funnelled query consumes.
        patternCheck.RefuseUnfoldedAggregateReadDeclares(declare =>
            TSqlFunctionVariableStoreConversion.FoldsAggregateReadStore(declare, node, patternCheck.MainReturnExpression,
                ctx.SymbolResolver));

        // Each stored query read that reads a fractional column is decorated, so its fractional
        // aggregate read can be handled where it is consumed.
        foreach (SqlSubQuery storedQuery in patternCheck.StoredQueryReads)
        {
            if (TSqlFunctionVariableStoreConversion.ReadsFractionalColumn(storedQuery, ctx.SymbolResolver))
            {
                TSqlDecorations.MarkFractionalAggregateRead(storedQuery, ctx.ItemInstance);
            }
        }

        parameterChecker.Analyze(node);

        // Computes the final pattern info together with four side results. These are the fold
        // admission, the if-conversion admission, whether the function is a plain script UDF, and
        // the inlined call sites. The recording steps below use them.
        FunctionPatternInfo functionPatternInformation = CreateFunctionPatternInformation(node, patternCheck, ctx,
            out TSqlFunctionCalleeAdmission? foldAdmission, out TSqlFunctionCalleeAdmission? ifConversionAdmission,
            out bool isPlainSnowScriptFunction, out IReadOnlyList<TSqlInlinedCallSite>? inlinedCalls);

        // Marks the full pattern info, which includes the string accumulator shape read back from
        // the early mark.
        TSqlDecorations.MarkFunctionPattern(node, functionPatternInformation, ctx.ItemInstance);
        MarkAssignedVariableDeclaredTypes(node, ctx);

        // Graph and callee recording need a dependency graph. Without one, the decorations above
        // are the whole result.
        FunctionDependenciesGraph? functionDependencyGraph = ctx.FunctionDependencyGraph;
        if (functionDependencyGraph is null)
        {
            return;
        }

        // The symbol key is built from the node with a null second argument, the same way
        // AdmitCalleeInlining builds it.
        ISymbolKey nodeSymbolKey = SqlSymbolKeyFactory.Instance.CreateKey(node, null);
        functionDependencyGraph.AddPattern(nodeSymbolKey, functionPatternInformation.Pattern);

        ITSqlFunctionFoldAdmissions? foldAdmissions = ctx.FunctionFoldAdmissions;
        if (foldAdmissions is not null)
        {
            // A fold admission takes precedence over an if-conversion admission.
            // foldsIntoExpression is true only for the former. For example, when only
            // if-conversion admitted the body, that admission is still recorded, but the result
            // length bound is computed as for a non-folding body.
            RecordCalleeFacts(node, nodeSymbolKey, functionPatternInformation, patternCheck,
                foldAdmission ?? ifConversionAdmission, foldAdmission is not null, foldAdmissions, ctx);
            RecordCalleeInlining(node, nodeSymbolKey, functionPatternInformation, patternCheck,
                isPlainSnowScriptFunction, inlinedCalls, foldAdmissions, ctx);
        }
    }

    /// <summary>
    /// Handles the function in one of two roles. If it inlined callee calls, every call and its
    /// copy-out are decorated and the callee list is registered, and the method returns. An
    /// inlining caller is therefore never itself registered as an inlinable callee. Otherwise the
    /// function may register as an inlinable callee.
    /// </summary>
    private static void RecordCalleeInlining(SqlCreateFunction node, ISymbolKey nodeSymbolKey,
        FunctionPatternInfo patternInfo, TSqlCreateFunctionPatternCheck? patternCheck,
        bool isPlainSnowScriptFunction, IReadOnlyList<TSqlInlinedCallSite>? inlinedCalls,
        ITSqlFunctionFoldAdmissions foldAdmissions, TSqlPreProcessContext ctx)
    {
        if (inlinedCalls is not null)
        {
            foreach (var (call, callee, copyOut) in inlinedCalls)
            {
                TSqlDecorations.MarkInlinedScalarUdfCall(call, callee, ctx.ItemInstance);
                TSqlDecorations.MarkHoldsInlinedScalarUdfCalls(copyOut, ctx.ItemInstance);
            }

            foldAdmissions.AddInliningCaller(nodeSymbolKey, [.. inlinedCalls.Select(entry => entry.Callee)]);
            return;
        }

        // Only a plain script UDF with no queries, DML, cursor, row count or constant fill can be
        // offered as a callee for inlining.
        if (!isPlainSnowScriptFunction || patternCheck is null || patternCheck.HasQueries || patternCheck.HasDml ||
            patternCheck.HasCursor || patternCheck.HasRowCount || patternCheck.ConstantFill is not null)
        {
            return;
        }

        // Registration needs the function's scope key, and it also requires the admitter to accept
        // the node as an inlinable callee.
        ISymbolKey? functionScopeKey = node.GetScopeKey(ctx.ItemInstance);
        if (functionScopeKey is not null && TSqlScalarUdfCalleeInlineAdmitter.IsInlinableCallee(node))
        {
            // The literal initializers read from the body travel with the registration, so callers
            // can splice them in.
            IReadOnlyList<TSqlInlinedCalleeLiteral> literalInitializers =
                TSqlScalarUdfCalleeInlineAdmitter.ReadLiterals(node, ctx.ItemInstance);
            foldAdmissions.RegisterInlinableCallee(nodeSymbolKey,
                new TSqlInlinableScalarUdf(node, patternInfo, functionScopeKey, literalInitializers));
        }
    }

    /// <summary>
    /// Records what callers may rely on. An existing admission is recorded directly. Otherwise an
    /// inline-callable function is marked, plus reads-no-query when it has no queries and calls
    /// only built-ins. The result length bound and raise-freedom are recorded regardless of which
    /// branch ran.
    /// </summary>
    private static void RecordCalleeFacts(SqlCreateFunction node, ISymbolKey nodeSymbolKey,
        FunctionPatternInfo patternInfo, TSqlCreateFunctionPatternCheck? patternCheck,
        TSqlFunctionCalleeAdmission? admission, bool foldsIntoExpression,
        ITSqlFunctionFoldAdmissions foldAdmissions, TSqlPreProcessContext ctx)
    {
        if (admission is not null)
        {
            foldAdmissions.AddCalleeAdmission(nodeSymbolKey, admission);
        }
        else if (IsInlineCallable(node, patternInfo, patternCheck))
        {
            foldAdmissions.MarkInlineCallable(nodeSymbolKey);
            // A null pattern check counts as having no queries.
            if ((patternCheck is null || !patternCheck.HasQueries) && CallsOnlyBuiltIns(node, ctx))
            {
                foldAdmissions.MarkReadsNoQuery(nodeSymbolKey);
            }
        }

        // The within-declared-length mark is only considered once a bound exists. A function with
        // no bound gets neither mark.
        long? resultLengthBound = TSqlScalarUdfFoldAdmission.ResultLengthBound(node, foldsIntoExpression);
        if (resultLengthBound is { } bound)
        {
            foldAdmissions.SetResultLengthBound(nodeSymbolKey, bound);
            if (TSqlScalarUdfFoldAdmission.ReturnsWithinDeclaredLength(node, bound))
            {
                foldAdmissions.MarkResultWithinDeclaredLength(nodeSymbolKey);
            }
        }

        if (TSqlScalarUdfFoldAdmission.ReturnsWithoutRaising(node))
        {
            foldAdmissions.MarkRaiseFree(nodeSymbolKey);
        }
    }

    // Whether every function the body names resolves to a built-in: a call to one renders as a node
    // that names no query, so a caller reading this function's value through it still reads no query.
    private static bool CallsOnlyBuiltIns(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        // A function with no body calls nothing, so the check is vacuously true.
        if (!node.Body.HasValue)
            return true;
        // Each function expression must be non-user-defined and must also resolve to a symbol. A
        // name that resolves to nothing therefore makes the result false.
        return node.Body.Value.Descendants(false).OfType<SqlFunctionExpr>().All(function =>
            !ctx.TypeSolver.IsUserDefinedFunction(function, key => ctx.SymbolResolver.GetSymbol(key), out _)
            && ctx.SymbolResolver.GetSymbol<ISymbol>(function.GetName()) is not null);
    }

    /// Whether the function can ride a caller's own statement as a verbatim SQL UDF: its body renders
    /// as exactly one query, the `WITH … SELECT` the function serializes to.
    private static bool IsInlineCallable(SqlCreateFunction node, FunctionPatternInfo patternInfo,
        TSqlCreateFunctionPatternCheck? patternCheck)
    {
        // A body with queries qualifies only as an inline scalar SQL function with a correlated
        // read that can be hosted. Its main return must be an expression that is not itself a
        // subquery and whose queries all decorrelate. For example, RETURN (SELECT …) is a
        // SqlSubQuery, so it is refused.
        if (patternCheck is { HasQueries: true })
        {
            return patternInfo is { Pattern: FunctionTargetTransformation.ToSqlFunction, IsInlineScalarFunction: true, HasCorrelatedQueryRead: true } &&
                !patternCheck.HoldsUnhostableCorrelatedRead &&
                patternInfo.MainReturnStatement is { } returnStatement &&
                returnStatement.ReturnValue.HasValue &&
                returnStatement.ReturnValue.Value is SqlExpr returnValue and not SqlSubQuery &&
                TSqlScalarUdfDecorrelation.ReadsOnlyDecorrelatableQueries(returnValue);
        }

        // Without queries, a SQL-function target always qualifies. Script-function targets qualify
        // when they are self-add functions or inline scalar functions whose body is
        // inline-emittable. Procedure and JS targets never qualify.
        return patternInfo.Pattern switch
        {
            FunctionTargetTransformation.ToSqlFunction => true,
            FunctionTargetTransformation.ToSsFunction or
                FunctionTargetTransformation.ToSsFunctionWithoutSchema =>
                patternInfo.IsSelfAddAssignmentFunction ||
                patternInfo.IsInlineScalarFunction &&
                node.Body is { HasValue: true, Value: TSqlRoutineBody body } &&
                SnowScriptUdfInlineBody.IsInlineEmittableSource(body),
            _ => false
        };
    }

    /// <summary>
    /// Repeats the BeforeChildren reset before the base exit, so the flags this function set do not
    /// leak into the next node that shares the context.
    /// </summary>
    protected override void ExitNode(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        ctx.HasRowCount = false;
        ctx.HasSelfAssignment = false;
        ctx.ToSnowScriptUdf = true;
        ctx.ToSqlExpressionUdf = true;
        ctx.HasUnresolvedFunctionCall = false;
        ctx.UnsupportedSsUdfElements = [];
        base.ExitNode(node, ctx);
    }

    /// <summary>
    /// Collects declared types and assignments in one pass before matching them. An assignment
    /// reported before its declaration is therefore still typed. Names are compared
    /// case-insensitively.
    /// </summary>
    private void MarkAssignedVariableDeclaredTypes(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        var declaredTypes = new Dictionary<string, SqlDataType>(StringComparer.OrdinalIgnoreCase);
        var assignments = new List<TSqlLocalVariableAssignExpression>();

        SnowScriptUdfStrTextConsumer.Analyze(node, ctx, source =>
        {
            // A declaration may list several variables, and each one receives the declared type. A
            // later declaration of the same name overwrites the earlier entry.
            if (source is SqlLocalVariableDeclare { DataType: { HasValue: true, Value: SqlDataTypeAttribute { DataType: { } declaredType } }, VariablesNames.Names: var variableNames })
            {
                foreach (SqlName variableName in variableNames)
                {
                    declaredTypes[variableName.GetName()] = declaredType;
                }
            }

            if (source is TSqlLocalVariableAssignExpression assignment)
            {
                assignments.Add(assignment);
            }
        });

        foreach (TSqlLocalVariableAssignExpression assignment in assignments)
        {
            // Assignments whose target is not a plain name, or whose variable has no declared
            // type, are left undecorated.
            if (assignment.Variable is ISqlName variableName &&
                declaredTypes.TryGetValue(variableName.GetName(), out var declaredType))
            {
                TSqlDecorations.MarkAssignedVariableDeclaredType(assignment, declaredType, ctx.ItemInstance);
            }
        }
    }

    /// The function's declared return type — unless a `RETURNS` local of that same type is what every
    /// `RETURN` answers with. Then the offending read is the local, and the `RETURN 1` seed and
    /// `RETURN @result` exits are healthy; only the local's consumers become the finding.
    private static SqlDataType? DeclaredReturnType(SqlCreateFunction node)
    {
        // Null when there is no RETURNS clause or the clause does not name a scalar data type.
        if (node.ReturnsClause is not { HasValue: true, Value.ReturnsType: SqlReturnsDataType { DataType: { } returnType } })
        {
            return null;
        }

        // For example, RETURNS INT with DECLARE @r INT and RETURN @r yields null, so no declared
        // return type is reported.
        return ReturnsALocalOfTheSameDeclaredType(node, returnType) ? null : returnType;
    }

    private static bool ReturnsALocalOfTheSameDeclaredType(SqlCreateFunction node, SqlDataType returnType)
    {
        // Names of locals declared with a type equivalent to the return type, compared
        // case-insensitively.
        HashSet<string> localsOfTheReturnType = new(StringComparer.OrdinalIgnoreCase);
        foreach (SqlLocalVariableDeclare declare in node.DescendentCompounds(false).OfType<SqlLocalVariableDeclare>())
        {
            if (declare.DataType is { HasValue: true, Value: SqlDataTypeAttribute { DataType: { } declaredType } } &&
                TSqlDataTypeSizeUtils.DeclaresTheSameType(declaredType, returnType))
            {
                foreach (SqlName name in declare.VariablesNames.Names)
                {
                    localsOfTheReturnType.Add(name.GetName());
                }
            }
        }

        // True when at least one RETURN statement reads any such local anywhere inside its
        // expression. No such local means false.
        return localsOfTheReturnType.Count > 0 && node.DescendentCompounds(false).OfType<SqlReturnStatement>().Any(
            returnStatement => returnStatement.DescendentCompounds(false).OfType<TSqlAtNameExpr>().Any(
                read => localsOfTheReturnType.Contains(read.GetName())));
    }

    /// <summary>
    /// Creates function pattern information object.
    /// </summary>
    private FunctionPatternInfo CreateFunctionPatternInformation(
        SqlCreateFunction node,
        TSqlCreateFunctionPatternCheck patternCheck, TSqlPreProcessContext ctx,
        out TSqlFunctionCalleeAdmission? foldAdmission,
        out TSqlFunctionCalleeAdmission? ifConversionAdmission,
        out bool isPlainSnowScriptFunction,
        out IReadOnlyList<TSqlInlinedCallSite>? inlinedCalls)
    {
        List<ISqlCompound> patterns = patternCheck.Patterns;
        // The statement count is zero when the body is not a T-SQL routine body.
        int statCount = GetStatementCount(node);
        // These two recognizers run in every mode. Their raw flags are stored in the pattern info,
        // but they affect the emitted shape only during SnowScript migration.
        bool isSelfAddAssignmentFunction = TSqlSelfAddAssignmentUdf.IsSupportedSource(node);
        bool isCounterLoopReplaceFoldFunction = TSqlCounterLoopReplaceFoldUdf.IsSupportedSource(node);
        bool isConstantRowsAntiJoinFunction = ctx.ShouldMigrateToSnowScript
            && TSqlConstantRowsAntiJoinUdf.IsSupportedSource(node);
        // Reads back the shape that BeforeChildren marked. It is null outside SnowScript
        // migration.
        TSqlStringAccumulatorShape? stringAccumulatorShape = TSqlDecorations.GetFunctionPatterns(node, ctx.ItemInstance)?.StringAccumulatorShape;
        // Select accumulation is excluded once a string accumulator is recognized, so the two
        // flags are never both set.
        bool isSelectAccumulationFunction = ctx.ShouldMigrateToSnowScript
            && stringAccumulatorShape is null
            && TSqlSelectAccumulationUdf.IsSupportedSource(node, ctx.TypeSolver, ctx.SymbolResolver,
                ctx.AggregateFunctionsInventory);

        TSqlTradingDayLoopShape? tradingDayLoopShape = null;
        TSqlPriorCycleDateLoopShape? priorCycleDateLoopShape = null;
        TSqlTableVariableReplaceFoldShape? tableVariableReplaceFoldShape = null;

        // The loop and replace-fold shapes are only recognized during SnowScript migration.
        // Otherwise they stay null.
        if (ctx.ShouldMigrateToSnowScript)
        {
            tradingDayLoopShape = TSqlTradingDayLoopUdf.RecognizeSource(node);
            priorCycleDateLoopShape = TSqlPriorCycleDateLoopUdf.RecognizeSource(node);
            tableVariableReplaceFoldShape = TSqlTableVariableReplaceFoldUdf.RecognizeSource(node);
        }

        // EmittedShape keeps only the first recognized shape in its fixed priority order.
        TSqlCreateFunctionPreprocess.EmittedFunctionShape emittedShape = EmittedShape(
            tradingDayLoopShape is not null,
            priorCycleDateLoopShape is not null,
            isSelectAccumulationFunction,
            isSelfAddAssignmentFunction && ctx.ShouldMigrateToSnowScript,
            stringAccumulatorShape is not null,
            isCounterLoopReplaceFoldFunction && ctx.ShouldMigrateToSnowScript,
            isConstantRowsAntiJoinFunction,
            tableVariableReplaceFoldShape is not null);
        // The result tells whether integer-range guards are needed on assignments, and that blocks
        // most fold admissions below.
        bool requiresInt32AssignmentGuards = TSqlInt32AssignmentSemantics.MarkSourceRangeGuards(node, ctx);
        // May be null when the function has no resolved scalar symbol. Schema removal and target
        // saving then skip their symbol-based steps.
        ScalarFunction? functionSymbol = ctx.SymbolResolver.GetSymbol<ScalarFunction>(node);
        FunctionTargetTransformation targetTransformation = DetermineTargetTransformation(
            node,
            patternCheck,
            ctx,
            emittedShape,
            requiresInt32AssignmentGuards,
            functionSymbol,
            out foldAdmission,
            out isPlainSnowScriptFunction,
            out inlinedCalls);
        // Any target other than a SQL function restores the constant fill on the pattern check.
        if (targetTransformation is not FunctionTargetTransformation.ToSqlFunction)
        {
            patternCheck.ReinstateConstantFill();
        }

        // If-conversion is only tried for a procedure target that no fold admitted, and only
        // during SnowScript migration.
        bool admitIfConversion = targetTransformation is FunctionTargetTransformation.ToSsProcedure
            && foldAdmission is null
            && ctx.ShouldMigrateToSnowScript;
        // A cursor-fetch body is checked first and excludes if-conversion, so at most one of the
        // two applies.
        bool isCursorFetchFunction = admitIfConversion && TSqlCursorFetchReader.Read(node) is not null;
        ifConversionAdmission = admitIfConversion && !isCursorFetchFunction
            ? TSqlIfConversionAdmitter.Admit(node, ctx)
            : null;
        bool isIfConversionFunction = ifConversionAdmission is not null;
        // Either conversion upgrades the target to a SQL function before it is saved, so the
        // stored target reflects the upgrade.
        if (isIfConversionFunction || isCursorFetchFunction)
        {
            targetTransformation = FunctionTargetTransformation.ToSqlFunction;
        }

        // Saved after every override, so both the context map and the node carry the final target.
        SaveTargetTransformationInfo(node, targetTransformation, functionSymbol, ctx);

        FunctionPatternInfo functionPatternsInfo = BuildFunctionPatternInfo(
            node, targetTransformation, patterns, patternCheck, statCount, functionSymbol,
            isSelfAddAssignmentFunction, isCounterLoopReplaceFoldFunction);
        functionPatternsInfo.FoldsIntoExpression = foldAdmission is not null;
        functionPatternsInfo.IsIfConversionFunction = isIfConversionFunction;
        functionPatternsInfo.IsCursorFetchFunction = isCursorFetchFunction;
        functionPatternsInfo.ConstantFillDeclaration = patternCheck.ConstantFill?.Declaration;
        functionPatternsInfo.ConstantFillInsert = patternCheck.ConstantFill?.Insert;
        // Set only when a constant fill exists and the check saw a read that is rejected on a
        // per-row call.
        functionPatternsInfo.ConstantFillMayFailAtPerRowCall = patternCheck.ConstantFill is not null
            && patternCheck.HoldsPerRowCallRejectedRead;
        // The split-fill lists are filled only for a fold-admitted SQL function.
        // AdmitSplitFillFold stores the fills on the pattern check only when it succeeds.
        if (targetTransformation is FunctionTargetTransformation.ToSqlFunction && foldAdmission is not null)
        {
            functionPatternsInfo.SplitFillDeclarations = [.. patternCheck.SplitFills.Select(fill => fill.Declaration)];
            functionPatternsInfo.SplitFillInserts = [.. patternCheck.SplitFills.Select(fill => fill.Insert)];
        }

        if (isIfConversionFunction || isCursorFetchFunction)
        {
            // A null parameter-type reading becomes an empty dictionary.
            Dictionary<string, SqlDataType> parameterTypes = TSqlIfConversionReader.ParameterTypes(node) ?? [];
            SqlDataType? returnType = TSqlIfConversionReader.ReturnType(node);
            if (isIfConversionFunction)
            {
                functionPatternsInfo.IfConversionParameterTypes = parameterTypes;
                functionPatternsInfo.IfConversionReturnType = returnType;
                functionPatternsInfo.IfConversionArgumentParameters =
                    TSqlIfConversionAdmitter.ArgumentParameters(node, ctx);
            }
            else
            {
                functionPatternsInfo.CursorFetchParameterTypes = parameterTypes;
                functionPatternsInfo.CursorFetchReturnType = returnType;
            }
        }

        // The coerced parameter types are computed only for a body admitted as a fold.
        if (foldAdmission is not null)
        {
            functionPatternsInfo.FoldCoercedParameterTypes =
                TSqlScalarUdfFoldAdmission.CoercedParameterTypes(node);
        }

        functionPatternsInfo.TradingDayLoopShape = tradingDayLoopShape;
        functionPatternsInfo.PriorCycleDateLoopShape = priorCycleDateLoopShape;
        functionPatternsInfo.TableVariableReplaceFoldShape = tableVariableReplaceFoldShape;
        functionPatternsInfo.IsSelectAccumulationFunction = isSelectAccumulationFunction;
        // Derived from the emitted shape rather than the raw flag. For example, if a trading-day
        // loop and an anti-join are both recognized, TradingDayLoop wins and this is false.
        functionPatternsInfo.IsConstantRowsAntiJoinFunction
            = emittedShape == EmittedFunctionShape.ConstantRowsAntiJoin;
        functionPatternsInfo.StringAccumulatorShape = stringAccumulatorShape;
        // The accumulator's emitted column names join the body identifiers, alongside the pattern
        // check's own identifiers.
        if (stringAccumulatorShape is not null)
        {
            functionPatternsInfo.BodyIdentifiers.UnionWith(
                TSqlStringAccumulatorUdf.EmittedColumnNames(node));
        }

        return functionPatternsInfo;
    }

    /// <returns>
    /// The count of SqlRoutineBody statements in a function declaration.
    /// </returns>
    private int GetStatementCount(SqlCreateFunction node)
    {
        // Bodies of any other kind count as zero statements.
        if (node.Body.Value is TSqlRoutineBody routineBody)
        {
            return routineBody.CountStatements();
        }

        return 0;
    }

    /// <summary>
    /// Determines function's corresponding target transformation from a function's pattern check result.
    /// </summary>
    /// <returns>
    /// The target transformation matching the function's pattern check result.
    /// </returns>
    private FunctionTargetTransformation DetermineTargetTransformation(
        SqlCreateFunction node,
        TSqlCreateFunctionPatternCheck patternCheck,
        TSqlPreProcessContext ctx,
        TSqlCreateFunctionPreprocess.EmittedFunctionShape emittedShape,
        bool requiresInt32AssignmentGuards,
        ScalarFunction? functionSymbol,
        out TSqlFunctionCalleeAdmission? foldAdmission,
        out bool isPlainSnowScriptFunction,
        out IReadOnlyList<TSqlInlinedCallSite>? inlinedCalls)
    {
        // The outputs are defaulted first, so every early return leaves them null or false.
        foldAdmission = null;
        isPlainSnowScriptFunction = false;
        inlinedCalls = null;

        // These six handled shapes always become a script function that keeps its schema.
        if (emittedShape is EmittedFunctionShape.TradingDayLoop or
            EmittedFunctionShape.PriorCycleDateLoop or
            EmittedFunctionShape.SelectAccumulation or
            EmittedFunctionShape.CounterLoopReplaceFold or
            EmittedFunctionShape.ConstantRowsAntiJoin or
            EmittedFunctionShape.TableVariableReplaceFold)
        {
            return FunctionTargetTransformation.ToSsFunction;
        }

        // Computed here because only the self-add and string-accumulator shapes and the
        // integer-guard branch use it.
        bool canRemoveDefaultSchema = CanRemoveDefaultSchema(node, functionSymbol, ctx);

        if (emittedShape is EmittedFunctionShape.SelfAddAssignment or EmittedFunctionShape.StringAccumulator)
        {
            return ChooseSsFunctionTarget(canRemoveDefaultSchema);
        }

        // A parameter assigned inside a row-returning SELECT forces a procedure, ahead of every
        // other check.
        if (ctx.ShouldMigrateToSnowScript && node.Body.Value is TSqlRoutineBody sourceBody &&
            HasRowDependentParameterAssignment(node, sourceBody))
        {
            return FunctionTargetTransformation.ToSsProcedure;
        }

        // When script UDFs are allowed and integer guards are needed, the function stays a script
        // function, with its schema removed where possible.
        if (ctx is { ToSnowScriptUdf: true, ShouldMigrateToSnowScript: true } && requiresInt32AssignmentGuards)
        {
            return ChooseSsFunctionTarget(canRemoveDefaultSchema);
        }

        // Every remaining migrating case that allows script UDFs ends here as a plain script
        // function. The fold admissions below therefore only see bodies where script UDFs are not
        // allowed.
        if (ctx is { ToSnowScriptUdf: true, ShouldMigrateToSnowScript: true })
        {
            isPlainSnowScriptFunction = true;
            return FunctionTargetTransformation.ToSsFunction;
        }

        // Split-fill folding is tried before the branch-shape analysis and wins when it admits the
        // body.
        foldAdmission = AdmitSplitFillFold(node, patternCheck, ctx, requiresInt32AssignmentGuards);
        if (foldAdmission is not null)
        {
            return FunctionTargetTransformation.ToSqlFunction;
        }

        bool fit = patternCheck.CheckCount(node);
        // For example, nesting depths 0 and 1 fit. Depth 2 fits only when the chain folds into a
        // nested CASE.
        bool nestingFits = patternCheck.MaxIfNestingLevel <= MaxUnfoldedIfNestingLevel ||
            // One level deeper, rendered as a CASE arm: only where the chain folds into a nested CASE.
            patternCheck.MaxIfNestingLevel == NestedCaseIfNestingLevel &&
            TSqlScalarUdfNestedBranchShape.FoldsIntoNestedCase(node);
        // The shape fits when a query body has no unequivalent SELECT and a fitting nesting depth,
        // or when the pattern counts fit. It must also contain no WHILE, no correlated read that
        // cannot be hosted, and returning branches that render.
        bool hasBranchingShapes = (patternCheck.HasQueries && !patternCheck.HasUnequivalentOnSelect()
            && nestingFits || fit) && !patternCheck.HasWhile && !patternCheck.HoldsUnhostableCorrelatedRead &&
                TSqlScalarUdfReturningBranchShape.RendersReturningBranches(patternCheck.Patterns,
                    patternCheck.ReturnsCteCollection);

        // The branching shape also needs script UDFs allowed, or SQL-expression UDFs allowed with
        // every call resolved, or queries present.
        if (hasBranchingShapes &&
            (ctx.ToSnowScriptUdf || ctx is { ToSqlExpressionUdf: true, HasUnresolvedFunctionCall: false } ||
             patternCheck.HasQueries))
        {
            // A guarded-write fold is only attempted without a constant fill. Either way the
            // target is a SQL function.
            if (patternCheck.ConstantFill is null)
            {
                foldAdmission = AdmitGuardedWriteFold(node, patternCheck, ctx, requiresInt32AssignmentGuards);
            }

            return FunctionTargetTransformation.ToSqlFunction;
        }

        // The constant fill is restored before the expression fold is attempted.
        patternCheck.ReinstateConstantFill();
        foldAdmission = AdmitFoldIntoExpression(node, patternCheck, ctx, requiresInt32AssignmentGuards);
        if (foldAdmission is not null)
        {
            return FunctionTargetTransformation.ToSqlFunction;
        }

        // A body with no queries, DML or loops that no fold admitted becomes a procedure, or a JS
        // function outside SnowScript migration.
        if (patternCheck is { HasQueries: false, HasDml: false, HasWhile: false })
        {
            return ctx.ShouldMigrateToSnowScript
                ? FunctionTargetTransformation.ToSsProcedure
                : FunctionTargetTransformation.ToJsFunction;
        }

        if (ctx.ShouldMigrateToSnowScript)
        {
            // A chain-walk UDF is decorated onto the node only when admitted, and it turns the
            // target into a SQL function.
            TSqlChainWalkUdf? chainWalk = TSqlChainWalkUdfAdmitter.Admit(node, ctx);
            if (chainWalk is not null)
            {
                TSqlDecorations.SetChainWalkUdf(node, chainWalk, ctx.ItemInstance);
                return FunctionTargetTransformation.ToSqlFunction;
            }
        }

        inlinedCalls = AdmitCalleeInlining(node, patternCheck, ctx, requiresInt32AssignmentGuards, functionSymbol);
        if (inlinedCalls is not null)
        {
            return FunctionTargetTransformation.ToSsFunction;
        }

        // The fallback when nothing above applies.
        return ctx.ShouldMigrateToSnowScript
            ? FunctionTargetTransformation.ToSsProcedure
            : FunctionTargetTransformation.ToJsProcedure;
    }

    /// Admits inlining of the user-function calls the gateways above could not, re-deriving their fold steps
    /// with each callee call spliced through and running the ordinary fold admission. SnowScript migration only.
    private static IReadOnlyList<TSqlInlinedCallSite>? AdmitCalleeInlining(
        SqlCreateFunction node, TSqlCreateFunctionPatternCheck? patternCheck, TSqlPreProcessContext ctx,
        bool requiresInt32AssignmentGuards, ScalarFunction? functionSymbol)
    {
        // Inlining is attempted only for a migrating, loop-bearing body with no queries, DML,
        // cursor or row count, no integer guards and a resolved symbol. Script UDFs must be
        // disallowed, SQL-expression UDFs allowed, every call resolved, and both graph and
        // admissions present.
        if (ctx is not { ShouldMigrateToSnowScript: true, ToSnowScriptUdf: false, ToSqlExpressionUdf: true,
                HasUnresolvedFunctionCall: false, FunctionDependencyGraph: not null, FunctionFoldAdmissions: not null }
            || patternCheck is not { HasWhile: true, HasQueries: false, HasDml: false, HasCursor: false, HasRowCount: false }
            || requiresInt32AssignmentGuards
            || functionSymbol is null)
        {
            return null;
        }

        return TSqlScalarUdfCalleeInlineAdmitter.ReadInlinedCalls(node,
            SqlSymbolKeyFactory.Instance.CreateKey(node, null), ctx);
    }

    /// Admits a body that holds no queries, writes, loops, cursors or row counts through the ordinary
    /// fold admission.
    private static TSqlFunctionCalleeAdmission? AdmitFoldIntoExpression(SqlCreateFunction node,
        TSqlCreateFunctionPatternCheck? patternCheck, TSqlPreProcessContext ctx, bool requiresInt32AssignmentGuards)
    {
        // Refused unless script UDFs are disallowed, SQL-expression UDFs allowed, no integer
        // guards apply, and the body reads as fold steps with no queries, writes, loops, cursor or
        // row count.
        if (ctx is not { ShouldMigrateToSnowScript: true, ToSnowScriptUdf: false, ToSqlExpressionUdf: true, FunctionDependencyGraph: not null }
            || patternCheck is not { HasQueries: false, HasDml: false, HasWhile: false, HasCursor: false, HasRowCount: false }
            || requiresInt32AssignmentGuards || node.Body is not { HasValue: true, Value: TSqlRoutineBody body } ||
            TSqlScalarUdfFoldShape.ReadSteps(body) is not { } steps)
        {
            return null;
        }

        // The fold is analyzed with a procedure as the target argument.
        return TSqlScalarUdfFoldAdmission.Analyze(node, steps, FunctionTargetTransformation.ToSsProcedure, ctx);
    }

    /// Admits a body a constant fill keeps out of every split-fill attempt — the correlated instance —
    /// by treating the fill's read positions as split-fill queries for the fold's query-read rule, then
    /// re-deriving the decomposition against the handled object. Only the column-reference shape reaches
    /// here: its reads travel onto the joined input as independent scalar subqueries, so the count
    /// profile the correlated reads flip is unchanged, while the cross-product shape would change it.
    private static TSqlFunctionCalleeAdmission? AdmitSplitFillFold(SqlCreateFunction node,
        TSqlCreateFunctionPatternCheck patternCheck, TSqlPreProcessContext ctx,
        bool requiresInt32AssignmentGuards)
    {
        // Requires SnowScript migration, a graph, no loop, cursor, row count, constant fill or
        // integer guards, and a routine body.
        if (ctx is not { ShouldMigrateToSnowScript: true, FunctionDependencyGraph: not null }
            || patternCheck is not { HasWhile: false, HasCursor: false, HasRowCount: false, ConstantFill: null }
            || requiresInt32AssignmentGuards || node.Body is not { HasValue: true, Value: TSqlRoutineBody body })
        {
            return null;
        }

        // A body with no recognized split fill is refused at once.
        IReadOnlyList<TSqlTableVariableSplitFill> fills = TSqlTableVariableSplitFill.Recognize(node);
        if (fills.Count == 0)
        {
            return null;
        }

        // The fill table-variable names are compared ordinally and let the step reader accept
        // reads of those tables.
        HashSet<string> fillTableVariables = fills.Select(fill => fill.VariableName)
            .ToHashSet(StringComparer.Ordinal);
        List<TSqlScalarUdfFoldStep>? steps = TSqlScalarUdfFoldShape.ReadSteps(body,
            readsGuardedWrites: true, fillTableVariables);
        // Refused if any step that assigns a variable writes one that a fill reads, or if any
        // condition, value or else-value reads a query other than through the fills.
        if (steps is not null &&
            !steps.Any(step => step.Variable.Length > 0 &&
                               fills.Any(fill => fill.ReadsVariable(step.Variable))) &&
            TSqlTableVariableSplitFill.ReadsQueriesOnlyThroughFills(
                steps.SelectMany(step => (IEnumerable<SqlExpr>)[step.Condition, step.Value, step.ElseValue])
                    .OfType<SqlExpr>(),
                fills) &&
            TSqlScalarUdfFoldAdmission.Analyze(node, steps, FunctionTargetTransformation.ToSsProcedure,
                ctx) is { } admission)
        {
            // The fills are stored on the pattern check only on success.
            // CreateFunctionPatternInformation later copies them into the pattern info.
            patternCheck.SplitFills = fills;
            return admission;
        }

        return null;
    }

    /// Admits a body whose every fold-eligible write rides one value-less `if exists` by treating
    /// each `if exists (<one non-aggregate query>)` guard as a WHEN, then re-deriving the
    /// decomposition against the handled object.
    private static TSqlFunctionCalleeAdmission? AdmitGuardedWriteFold(SqlCreateFunction node,
        TSqlCreateFunctionPatternCheck patternCheck, TSqlPreProcessContext ctx,
        bool requiresInt32AssignmentGuards)
    {
        // Requires a graph and queries but no DML, loop, cursor, row count or integer guards.
        // There must be at least one guarded-write step, and queries may be read only through
        // EXISTS guards.
        if (ctx is not { FunctionDependencyGraph: not null }
            || patternCheck is not { HasQueries: true, HasDml: false, HasWhile: false, HasCursor: false, HasRowCount: false }
            || requiresInt32AssignmentGuards || node.Body is not { HasValue: true, Value: TSqlRoutineBody body } ||
            TSqlScalarUdfFoldShape.ReadSteps(body, readsGuardedWrites: true) is not { } steps
            || !steps.Any(step => step.Kind == TSqlScalarUdfFoldStepKind.GuardedWrite)
            || !TSqlScalarUdfFoldAdmission.ReadsQueriesOnlyThroughExists(steps))
        {
            return null;
        }

        // Unlike the other fold admissions, this one is analyzed with a SQL-function target.
        return TSqlScalarUdfFoldAdmission.Analyze(node, steps, FunctionTargetTransformation.ToSqlFunction,
            ctx);
    }

    /// True when a splice parameter is assigned a value computed from the function's parameters
    /// inside a row-returning SELECT — data that can differ per row, which host-level expressions
    /// forbid (SQL "not allowed in this context").
    private static bool HasRowDependentParameterAssignment(SqlCreateFunction function, TSqlRoutineBody body)
    {
        // A function without parameters cannot assign one, so the answer is false.
        if (function.ParameterList is not { HasValue: true, Value: { } parameterList })
        {
            return false;
        }

        IEnumerable<TSqlProcedureParameter> parameters =
            parameterList.ParametersDeclarionList.OfType<TSqlProcedureParameter>();
        // Parameter names are compared case-insensitively against the assigned variable names.
        HashSet<string> parameterNames =
            parameters.Select(parameter => parameter.GetParameterName()).ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Only assignments appearing as columns of the SELECTs reported as row-dependent count.
        // Any one whose target is a parameter makes the result true.
        return TSqlRowDependentSelectAssignAnalysis.FindRowDependentAssignments(body)
            .SelectMany(select => select.SelectBody.Columns)
            .OfType<TSqlLocalVariableAssignExpression>()
            .Any(assignment => assignment.Variable is ISqlName variableName &&
                               parameterNames.Contains(variableName.GetName()));
    }

    /// <summary>
    /// Whether the function is a handled shape that emits as a <c>CREATE OR REPLACE FUNCTION</c>
    /// rendered into the caller's expression (trading-day loop, prior-cycle-date loop, SELECT-loop
    /// accumulation, <c>+=</c> self assignment) — emitted and reported separately, never as a target
    /// procedure — so its object-reference capture must not leak into its callers.
    /// </summary>
    private static EmittedFunctionShape EmittedShape(bool isTradingDayLoop, bool isPriorCycleDateLoop,
        bool isSelectAccumulation, bool isSelfAddAssignment, bool isStringAccumulator,
        bool isCounterLoopReplaceFold, bool isConstantRowsAntiJoin, bool isTableVariableReplaceFold)
    {
        // The order of these checks is the priority order. When several shapes are recognized, the
        // earliest one wins.
        if (isTradingDayLoop)
        {
            return EmittedFunctionShape.TradingDayLoop;
        }

        if (isPriorCycleDateLoop)
        {
            return EmittedFunctionShape.PriorCycleDateLoop;
        }

        if (isSelectAccumulation)
        {
            return EmittedFunctionShape.SelectAccumulation;
        }

        if (isSelfAddAssignment)
        {
            return EmittedFunctionShape.SelfAddAssignment;
        }

        if (isStringAccumulator)
        {
            return EmittedFunctionShape.StringAccumulator;
        }

        if (isCounterLoopReplaceFold)
        {
            return EmittedFunctionShape.CounterLoopReplaceFold;
        }

        if (isConstantRowsAntiJoin)
        {
            return EmittedFunctionShape.ConstantRowsAntiJoin;
        }

        if (isTableVariableReplaceFold)
        {
            return EmittedFunctionShape.TableVariableReplaceFold;
        }

        return EmittedFunctionShape.None;
    }

    private static FunctionTargetTransformation ChooseSsFunctionTarget(bool canRemoveDefaultSchema)
    {
        // The schema is dropped from the emitted name only when CanRemoveDefaultSchema allowed it.
        return canRemoveDefaultSchema
            ? FunctionTargetTransformation.ToSsFunctionWithoutSchema
            : FunctionTargetTransformation.ToSsFunction;
    }

    private bool CanRemoveDefaultSchema(SqlCreateFunction node, ScalarFunction? functionSymbol,
        TSqlPreProcessContext ctx)
    {
        // No configuration, no symbol, or a database-qualified name keeps the schema.
        if (ObjectNameConfiguration is null ||
            functionSymbol is null ||
            ObjectNameConfiguration.GetDatabaseName(node.SchemaQualifiedRoutineName) is not null)
        {
            return false;
        }

        // An unqualified name falls back to the default schema, so it counts as default-qualified.
        // The comparison ignores case.
        bool isDefaultSchemaQualified = string.Equals(
            ObjectNameConfiguration.GetSchemaName(node.SchemaQualifiedRoutineName)
            ?? ctx.SymbolResolver.DefaultSchema,
            ctx.SymbolResolver.DefaultSchema,
            StringComparison.OrdinalIgnoreCase);
        if (!isDefaultSchemaQualified)
        {
            return false;
        }

        // Computed once per context and cached, because it walks every function symbol in the
        // default scope.
        ctx.FunctionAritiesWithRetainedNamespaces ??= GetFunctionAritiesWithRetainedNamespaces(ctx);
        // The schema is kept whenever some non-built-in function with the same name and parameter
        // count keeps a database or a non-default schema.
        return !ctx.FunctionAritiesWithRetainedNamespaces.Contains(GetUnqualifiedArity(functionSymbol));
    }

    private static ISet<string> GetFunctionAritiesWithRetainedNamespaces(TSqlPreProcessContext ctx)
    {
        HashSet<string> result = new(StringComparer.OrdinalIgnoreCase);
        // The walk starts from the first item of the last entry on the resolver's scope stack.
        // When there is none, the set stays empty.
        IScope? defaultSchema = ctx.SymbolResolver.ScopeStack.LastOrDefault().Item1;
        if (defaultSchema is not null)
        {
            AddFunctionAritiesWithRetainedNamespaces(defaultSchema, ctx.SymbolResolver.DefaultSchema, result);
        }

        return result;
    }

    private static void AddFunctionAritiesWithRetainedNamespaces(IScope scope, string defaultSchema,
        ISet<string> result)
    {
        // Recurses only into schema and database scopes. Function symbols are recorded or skipped
        // and are never descended into.
        foreach (ISymbol symbol in scope.NamedSymbols())
        {
            if (symbol is SignatureSymbol function && symbol is IFunctionSymbol)
            {
                if (!function.IsBuiltInElement &&
                    (function.DatabaseName is not null ||
                     !string.Equals(function.SchemaName, defaultSchema, StringComparison.OrdinalIgnoreCase)))
                {
                    result.Add(GetUnqualifiedArity(function));
                }

                continue;
            }

            if (symbol is DbSchemaSymbol or DatabaseSymbol &&
                symbol is IScope nestedScope)
            {
                AddFunctionAritiesWithRetainedNamespaces(nestedScope, defaultSchema, result);
            }
        }
    }

    private static string GetUnqualifiedArity(SignatureSymbol function)
    {
        // For example, a function f with two parameters yields "f(2)". The set's case-insensitive
        // comparer then also matches "F(2)".
        return $"{function.Name}({function.Parameters.Count()})";
    }

    /// <summary>
    /// Saves the current function's target transformation information through <see cref="TSqlDecorations" />.
    /// </summary>
    private static void SaveTargetTransformationInfo(SqlCreateFunction node,
        FunctionTargetTransformation targetTransformation,
        ScalarFunction? functionSymbol, TSqlPreProcessContext ctx)
    {
        // A symbol key that already holds a target, because another function maps to it, is
        // overwritten with a procedure target.
        if (functionSymbol is not null && !ctx.UserDefinedFunctionTargetTransformation.TryAdd(
            functionSymbol.Key.Key,
            targetTransformation))
        {
            ctx.UserDefinedFunctionTargetTransformation[functionSymbol.Key.Key] =
                FunctionTargetTransformation.ToSsProcedure;
        }

        // The unsupported elements collected so far are copied onto the node before ExitNode
        // clears the context list.
        node.SetSsUdfUnsupportedElementsList([.. ctx.UnsupportedSsUdfElements], ctx.ItemInstance);
    }

    /// <summary>
    /// Builds function's pattern information object.
    /// </summary>
    private FunctionPatternInfo BuildFunctionPatternInfo(SqlCreateFunction node,
        FunctionTargetTransformation targetTransformation, List<ISqlCompound> patterns,
        TSqlCreateFunctionPatternCheck? patternCheck, int statCount, ScalarFunction? functionSymbol,
        bool isSelfAddAssignmentFunction, bool isCounterLoopReplaceFoldFunction)
    {
        // ReturnDataType comes from the declared RETURNS type after the local-variable exception,
        // while ReturnType comes from the resolved symbol.
        return new FunctionPatternInfo
        {
            ReturnDataType = DeclaredReturnType(node),
            Pattern = targetTransformation,
            SqlFunctionBodyPatterns = patterns,
            MainReturnStatement = patternCheck.MainReturnExpression,
            StatementCount = statCount,
            CteNameManager = patternCheck.CteNameManager,
            ReturnsCteCollection = patternCheck.ReturnsCteCollection,
            BodyIdentifiers = patternCheck.BodyIdentifiers,
            ParameterNames = patternCheck.ParameterNames,
            ReturnType = functionSymbol?.Type,
            HasIfWithReturn = patternCheck.HasIfWithReturn,
            IsSelfAddAssignmentFunction = isSelfAddAssignmentFunction,
            IsCounterLoopReplaceFoldFunction = isCounterLoopReplaceFoldFunction,
            HasCorrelatedQueryRead = patternCheck.HasCorrelatedQueries
        };
    }

    /// <summary>
    /// The recognized handled shapes. None means no shape short-circuits
    /// DetermineTargetTransformation.
    /// </summary>
    private enum EmittedFunctionShape
    {
        None,
        TradingDayLoop,
        PriorCycleDateLoop,
        SelectAccumulation,
        SelfAddAssignment,
        StringAccumulator,
        CounterLoopReplaceFold,
        ConstantRowsAntiJoin,
        TableVariableReplaceFold
    }
}
