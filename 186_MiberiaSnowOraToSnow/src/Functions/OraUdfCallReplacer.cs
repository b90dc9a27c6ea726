using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using static Miberia.Ora.SymbolTable.OraPackageSpecDefaultResolution;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.AnsiSql.AST.SqlExpr,
    Miberia.AnsiSql.AST.SqlExpr,
    Miberia.Snow.OraToSnow.OraToSnowContext>;
using static Miberia.Snow.Common.CommonUtils;
using static Miberia.Snow.Common.UdfToProcedureHelper;
using SourceContext = Miberia.AnsiSql.AST.SqlExpr;
using TargetContext = Miberia.AnsiSql.AST.SqlExpr;
using ContextType = Miberia.Snow.OraToSnow.OraToSnowContext;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Base replacer for transforming Oracle User-Defined Function (UDF) calls to their Snowflake
/// equivalents.
///
/// This delegate identifies expressions that represent Oracle UDF calls, with or without
/// parentheses, and rewrites them for Snowflake. Calls to functions migrated to stored
/// procedures are captured into temporaries or left unchanged with an EWI.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraUdfCallReplacer : OraSingleReplaceAstDelegate<SourceContext, TargetContext, ContextType>
{
    // Binds the arguments of calls to functions migrated to procedures by parameter name.
    private readonly IOraProcedureTransformedFunctionCallBinder callBinder;

    // EWI details for a call left unchanged.
    private const string Queries = "CALLING PROCEDURES INSIDE QUERIES";
    private const string Functions = "CALLING PROCEDURES INSIDE FUNCTIONS";
    private const string UncapturableExpression =
        "CALLING A PROCEDURE IN AN EXPRESSION THAT CANNOT BE EVALUATED BEFORE ITS STATEMENT";

    [ImportingConstructor]
    public OraUdfCallReplacer(IOraProcedureTransformedFunctionCallBinder callBinder)
    {
        this.callBinder = callBinder;
    }

    /// <summary>
    /// Determines whether the given expression node represents an Oracle UDF call.
    /// </summary>
    /// <param name="node">The expression node to check.</param>
    /// <param name="context">The transpiler context with symbol resolver and cache.</param>
    /// <returns>
    /// <c>true</c> if the node is a UDF call with or without parentheses; otherwise, <c>false</c>.
    /// </returns>
    protected override bool IsApplicable(SourceContext node, ContextType context)
    {
        return IsUdfCallWithParenthesis(node, context) || IsUdfCallWithoutParenthesis(node, context);
    }

    /// <summary>
    /// Rewrites the UDF call for Snowflake.
    /// </summary>
    protected override TargetContext NewNode(SourceContext node, ContextType ctx)
    {
        GetFunctionProperties(node, out SourceContext nodeName, out SqlArgumentList? arguments);

        // Transform functions moved to procedures when called in procedural statements.
        // Arguments are bound by name when the call refers to a package routine.
        if (node is SqlFunctionExpr functionExpr
            && !IsCallOwnedByAssignment(ctx)
            && (IsFunctionTransformedToProcedure(nodeName, ctx)
                || IsQualifiedCallToProcedureTransformedFunction(functionExpr, ctx)))
        {
            return HandleFunctionExpression(ctx, functionExpr, arguments);
        }

        if (nodeName is SqlExprName sqlExprName)
        {
            if (node is SqlFunctionExpr invocation)
            {
                SqlFunctionExpr sourceCall = SourceFunctionCall(ctx, invocation);
                // Defaults are filled from the original call's parameter plan, before renaming, so
                // omitted positions are known from the source spelling.
                arguments = CompleteSpecDefaultedArguments(sourceCall, arguments, ctx);

                // Only arguments read directly by a table read are cast, so the same call
                // elsewhere keeps its argument types.
                if (OraTableFunctionReadArgumentCaster.IsDirectArgumentOfTableRead(ctx))
                {
                    arguments = OraTableFunctionReadArgumentCaster.CastDecfloatArguments(sourceCall, sourceCall.Name, arguments, ctx);
                }
            }

            // Package element calls may be renamed into a different name shape; both shapes are
            // normalized to an expression name below.
            ISqlName rewritten = OraCreatePackageTransformationUtils.RenamePackageElementCall(sqlExprName, ctx, SourceCalculator);

            SqlExprName name = rewritten switch
            {
                SqlExprName exprName => exprName,
                SqlName sqlName => sqlName.ToNameExpr(),
                _ => throw new InvalidOperationException($"Unsupported function name kind: {rewritten.GetType().Name}"),
            };

            SqlFunctionExpr? functionCall = Sql.FunctionExpr(
                    name,
                    arguments)!;

            // A bare reference to a function migrated to a procedure is handled as a procedure call.
            if (node is not SqlFunctionExpr
                && ctx.OriginalNode is SqlExprName bareName
                && OraUdfTransformationService.IsBareCallToProcedureTransformedFunction(bareName, ctx))
            {
                return HandleBareProcedureCall(ctx, bareName, functionCall);
            }

            return functionCall;
        }

        return node;
    }

    /// <summary>
    /// Classifies a bare reference to a function migrated to a procedure by its position and
    /// either captures it, keeps it as a direct call, or leaves it unchanged with an EWI.
    /// </summary>
    private SourceContext HandleBareProcedureCall(
        ContextType ctx,
        SqlExprName sourceName,
        SqlFunctionExpr call)
    {
        // Procedure calls cannot run inside a query, so a bare call there is always left
        // unchanged, before any capture is tried.
        if (IsInsideQuery(ctx))
        {
            return KeepCallWithMarker(ctx, call, Queries);
        }

        if (!OraUdfTransformationService.IsRunnableBareCallToProcedureTransformedFunction(sourceName, ctx))
        {
            return KeepCallWithMarker(ctx, call, Functions);
        }

        // A call that is already an assignment source is migrated to CALL directly, so capturing
        // it into a temporary would strand the temporary in the body.
        if (IsCallOwnedByAssignment(ctx))
        {
            return call;
        }

        // The symbol lookup passes the source name because a bare call has no argument list of its
        // own to resolve from.
        if (OraProcedureCallCaptureHelper.IsCapturablePosition(sourceName, ctx))
        {
            ScalarFunction? sourceFunction = ctx.SymbolResolver.GetSymbol<ScalarFunction>(sourceName, true);
            return TransformStatementCall(ctx, call, call.ArgumentList, sourceName, sourceFunction);
        }

        return KeepCallWithMarker(ctx, call, UncapturableExpression);
    }

    /// <summary>
    /// Captures a procedure call inside a query into a temporary and rebinds the query
    /// to the temporary's value.
    /// </summary>
    private static SqlHostParameterName TransformQueryEmbeddedCall(
        ContextType ctx,
        SqlFunctionExpr functionExpr,
        SqlArgumentList argumentList)
    {
        ScalarFunction? sourceFunction = ctx.SymbolResolver.GetSymbol<ScalarFunction>(functionExpr.GetName(), true);
        return OraUdfTransformationService.CaptureProcedureCallIntoTemp(functionExpr, argumentList, sourceFunction, ctx);
    }

    /// <summary>
    /// Captures a procedure call in statement position into a temporary and records its
    /// statements for the enclosing body.
    /// </summary>
    /// <param name="callSite">
    /// The node identifying where the value is read: the call itself or the source name of a
    /// bare call.
    /// </param>
    private static SqlHostParameterName TransformStatementCall(
        ContextType ctx,
        SqlFunctionExpr functionExpr,
        SqlArgumentList argumentList,
        object callSite,
        ScalarFunction? referencedFunction)
    {
        string tempName = OraUdfTransformationService.GetProcedureCallTempName(functionExpr, ctx);
        // The counter is incremented before the temporary is built so each capture in the body has
        // a distinct count.
        ctx.ProcedureCallCaptureCount++;

        // A call read by an IF or ELSIF condition is captured with its own statement shape.
        ISqlStatement routineCall;
        ISqlStatement placement;
        SqlHostParameterName tempParam;

        if (IsInIfCondition(ctx, callSite))
        {
            tempParam = OraUdfTransformationService.BuildProcedureCallIntoTemp(
                functionExpr, argumentList, referencedFunction, tempName, out routineCall, out placement);
        }
        else
        {
            tempParam = OraUdfTransformationService.BuildProcedureCallTemp(
                functionExpr, argumentList, referencedFunction, tempName, out routineCall, out SqlStat assign);
            placement = assign;
        }

        // The routine call is recorded before its placement, so the temporary is assigned before
        // the statement that reads it.
        OraProcedureCallCaptureHelper.RecordCapture(
            tempParam, new[] { routineCall, placement }, ctx);
        return tempParam;
    }

    /// <summary>
    /// Whether the use site is the condition of an IF or ELSIF, or the direct child of that
    /// condition. The call site is passed explicitly because the replacer context's
    /// OriginalNode may no longer be the call.
    /// </summary>
    private static bool IsInIfCondition(ContextType ctx, object callSite)
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();

        // A condition inside a query is rewritten together with the query.
        if (parents.Any(ctx, (_, parent) => IsQuery(parent)))
        {
            return false;
        }

        for (int i = 0; i < parents.Count; i++)
        {
            SqlExpr? condition = parents[i] switch
            {
                SqlBaseIf ifStmt => ifStmt.ConditionalExpression,
                SqlElseIf elsif => elsif.ConditionalExpression,
                _ => null,
            };

            if (condition is not null)
            {
                // The call site is compared by reference, so a structurally equal but distinct
                // node does not match.
                if (ReferenceEquals(condition, callSite))
                {
                    return true;
                }

                // Only the innermost IF or ELSIF condition counts: a call nested deeper than the
                // condition's direct child is not treated as an IF condition, and the search stops
                // at the first condition found.
                return i == 1 && ReferenceEquals(condition, parents[0]);
            }
        }

        return false;
    }

    /// <summary>
    /// Handles a call to a function migrated to a procedure in expression position, applying
    /// the eligibility rules before any transformation is emitted.
    /// </summary>
    private SqlExpr HandleFunctionExpression(
        ContextType ctx,
        SqlFunctionExpr functionExpr,
        SqlArgumentList? argumentList)
    {
        if (!ShouldTransformFunctionCall(ctx, functionExpr, argumentList))
        {
            return KeepCallWithMarker(ctx, functionExpr, Queries);
        }

        // The binder reads the original node, since the node in the replacer context may be a
        // modified call.
        SqlFunctionExpr originalCall = ctx.OriginalNode as SqlFunctionExpr ?? functionExpr;
        // Binding uses the original call so parameter names come from the source spelling, while
        // the arguments come from the current rewrite.
        SqlArgumentList? bound = callBinder.BindByParameterName(originalCall, argumentList, ctx);
        // The original node is checked first because capturable position is decided by where the
        // source call sat, not by its rewritten copy.
        if (OraProcedureCallCaptureHelper.IsCapturablePosition(ctx.OriginalNode ?? functionExpr, ctx))
        {
            return TransformStatementCall(ctx, functionExpr, bound,
                functionExpr, ctx.SymbolResolver.GetSymbol<ScalarFunction>(functionExpr.GetName(), true));
        }

        // A single-row SELECT INTO is excluded from query capture and falls through to the
        // unchanged-with-EWI path.
        if (IsInsideQuery(ctx) && !OraProcedureCallCaptureHelper.IsInSingleRowSelectIntoStatement(ctx))
        {
            // A call embedded in a query is captured as a bound host variable.
            return TransformQueryEmbeddedCall(ctx, functionExpr, bound);
        }

        // Any other position keeps the call as-is with an explicit EWI.
        return KeepCallWithMarker(ctx, functionExpr, UncapturableExpression);
    }

    /// <summary>
    /// Marks an unchanged UDF call: keeps the call and attaches a top-level EWI decoration.
    /// </summary>
    /// <param name="ctx">The transpiler context used for EWI processing and location lookup.</param>
    /// <param name="functionExpr">The outer function expression node referencing the UDF.</param>
    /// <param name="detail">
    /// The EWI detail naming why the call was left unchanged.
    /// </param>
    private SourceContext KeepCallWithMarker(
        ContextType ctx,
        SqlFunctionExpr functionExpr,
        string detail)
    {
        EwiProcessor.AddEwiDecoration(
            functionExpr,
            ctx,
            IssueName.CAT_019,
            CommentPos.Above,
            detail);

        // The status is set on the same node that is returned, so the EWI and the unchanged status
        // travel together.
        functionExpr.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Direct);

        return functionExpr;
    }

    private static bool IsCallOwnedByAssignment(ContextType ctx)
    {
        // A call directly under an assignment is owned by it, except inside a lifted SQL function.
        return ctx.Parent is OraPlAssignmentStatement && !ctx.IsInsideLiftedSqlFunction;
    }

    private static bool IsInsideQuery(ContextType ctx)
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();
        return parents.Any(ctx, (_, parent) => IsQuery(parent));
    }

    /// <summary>
    /// Determines whether a UDF call with arguments should be transformed to Snowflake form.
    /// Only UDF calls in embedded query or procedural object contexts are transformed.
    /// </summary>
    /// <param name="ctx">The transpiler context.</param>
    /// <param name="functionExpr">
    /// The (possibly modified by named-package rewriting) function call node.
    /// </param>
    /// <param name="argumentList">The arguments list of the UDF call.</param>
    /// <returns><c>true</c> if the UDF call should be transformed; otherwise, <c>false</c>.</returns>
    private static bool ShouldTransformFunctionCall(ContextType ctx, SqlFunctionExpr functionExpr, SqlArgumentList? argumentList)
    {
        // Every condition must hold; a call in a lifted SQL function, outside a procedural object,
        // under an assignment, with a row-dependent argument, or without parentheses is kept with
        // the query EWI.
        return !ctx.IsInsideLiftedSqlFunction
            && IsEmbeddedQueryOrProceduralObject(ctx)
            && ctx.IsInsideProceduralObject
            && ctx.Parent is not OraPlAssignmentStatement
            && !HasRowDependentArgument(functionExpr, ctx)
            && IsUdfCallWithParenthesis(functionExpr, ctx);
    }

    /// <summary>
    /// True when, inside a query, any part of the call's argument list may depend on the row
    /// being read: a nested query or a name that is not a procedural value.
    /// </summary>
    private static bool HasRowDependentArgument(SqlFunctionExpr functionExpr, ContextType ctx)
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();
        bool inQuery = parents.Any(ctx, (_, parent) => IsQuery(parent));
        // Outside a query there are no rows, so no argument can be row-dependent.
        if (!inQuery)
        {
            return false;
        }

        SqlFunctionExpr? sourceCall = SourceFunctionCall(ctx, functionExpr);
        var stack = new System.Collections.Generic.Stack<Compound>();
        // The arguments are taken from the original call because the node being rewritten may
        // already have modified arguments.
        stack.Push(sourceCall.ArgumentList!);

        while (stack.Count > 0)
        {
            Compound current = stack.Pop();
            switch (current)
            {
                case ISqlQuery:
                    // Any nested query in the arguments is treated as row-dependent.
                    return true;
                // Routine parameters, locals and constants hold one value for the whole statement,
                // so they do not make the call depend on the current row.
                case SqlExprName name when IsBoundToProceduralValue(name, ctx):
                    continue;
                // Any other name, such as a column, may vary per row, so the call cannot be
                // evaluated once before the query.
                case SqlExprName:
                    return true;
                // A nested call's name is not pushed, only its arguments, so a function name is
                // never mistaken for a column reference.
                case SqlFunctionExpr innerCall:
                    stack.Push(innerCall.ArgumentList!);
                    break;
                default:
                    foreach (Compound child in current.Children())
                    {
                        stack.Push(child);
                    }
                    break;
            }
        }

        return false;
    }

    /// <summary>
    /// True when the name resolves to a routine parameter, a local variable, or a constant,
    /// all of which are procedural values guaranteed by Oracle's scoping rules.
    /// </summary>
    private static bool IsBoundToProceduralValue(SqlExprName name, ISymbolResolverContext ctx)
    {
        ISymbol? symbol = ctx.SymbolResolver.GetSymbol(
            Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory.Instance.CreateKey(
                name.GetName(NameFormat.Original)));

        return symbol is IParameterSymbol or ILocalVariableSymbol or IOraConstantSymbol;
    }

    /// <summary>
    /// Determines whether a function call node represents a UDF transformed to stored procedure
    /// and should be transformed at expression level.
    /// </summary>
    /// <param name="nodeName">The source function name node from traversal.</param>
    /// <param name="ctx">The transpiler context with symbol resolver and transformation settings.</param>
    /// <returns>
    /// <c>true</c> when the function is configured for UDF-to-stored-procedure transformation.
    /// </returns>
    private static bool IsFunctionTransformedToProcedure(SourceContext nodeName, ContextType ctx)
    {
        if (TryGetFunctionTargetTransformation(nodeName, ctx, out FunctionTargetTransformation targetTransformation))
        {
            return targetTransformation == FunctionTargetTransformation.StoredProcedure;
        }

        // When the current name is not configured, the original call's name is tried, because
        // renaming may have changed the name that the configuration is keyed on.
        if (ctx.OriginalNode is SqlFunctionExpr transformedCall
            && TryGetFunctionTargetTransformation(transformedCall.Name, ctx, out targetTransformation))
        {
            return targetTransformation == FunctionTargetTransformation.StoredProcedure;
        }

        return false;
    }

    private static bool TryGetFunctionTargetTransformation(SourceContext nodeName, ContextType ctx, out FunctionTargetTransformation targetTransformation)
    {
        ISqlName? functionNameNode = nodeName switch
        {
            ISqlNamedElement namedElement => namedElement.GetName(),
            ISqlName sqlName => sqlName,
            _ => null,
        };

        // A name that cannot be extracted is looked up as an empty string.
        string functionName = functionNameNode?.GetName(NameFormat.Original) ?? string.Empty;
        return ctx.UserDefinedFunctionTargetTransformation.GetUserDefinedFunctionTargetTransformation(
            functionName,
            out targetTransformation);
    }

    /// <summary>
    /// Checks whether the current traversal position is inside a query or procedural object,
    /// which indicates that function calls should be transformed to CALL statements.
    /// </summary>
    /// <param name="ctx">The transpiler context with parent stack access.</param>
    /// <returns>
    /// <c>true</c> when currently in embedded query or procedural object context; otherwise,
    /// <c>false</c>.
    /// </returns>
    private static bool IsEmbeddedQueryOrProceduralObject(ContextType ctx)
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();

        // Check if any parent is a query
        bool hasQuery = parents.Any(ctx, (_, node) => IsQuery(node));

        // Check if inside procedural object
        bool insideProcedural = ctx.IsInsideProceduralObject;

        return hasQuery || insideProcedural;
    }

    /// <summary>
    /// Checks whether the node is an Oracle UDF call with parentheses.
    /// Covers user-defined functions, categorized standalone functions, and qualified calls
    /// to functions migrated to procedures.
    /// </summary>
    /// <param name="node">The expression node to check.</param>
    /// <param name="context">The transpiler context with symbol resolver and cache access.</param>
    /// <returns>
    /// <c>true</c> if the node is a UDF call with parentheses; otherwise, <c>false</c>.
    /// </returns>
    private static bool IsUdfCallWithParenthesis(SourceContext node, ContextType context)
    {
        if (node is not SqlFunctionExpr function)
        {
            return false;
        }

        SqlFunctionExpr sourceCall = SourceFunctionCall(context, function);

        return OraUdfTransformationService.IsUserDefinedFunction(sourceCall, context)
            || OraSqlErrmReplacerUtils.IsCategorizedStandaloneFunction(sourceCall, context)
            || IsQualifiedCallToProcedureTransformedFunction(function, context);
    }

    /// <summary>
    /// Checks whether a qualified call names a function migrated to a procedure,
    /// identified from the original node.
    /// </summary>
    private static bool IsQualifiedCallToProcedureTransformedFunction(SqlFunctionExpr functionExpr, ContextType context)
    {
        SqlFunctionExpr originalCall = context.OriginalNode as SqlFunctionExpr ?? functionExpr;
        // A single-part name is not qualified, so it is left to the unqualified checks.
        if (originalCall.Name is not ISqlName name || Enumerable.Count(name.Names) <= 1)
        {
            // Qualified calls (two or more name parts) only.
            return false;
        }

        return OraUdfTransformationService.IsCallToProcedureTransformedFunction(originalCall, context);
    }

    /// <summary>
    /// Checks whether the node is an Oracle UDF call without parentheses.
    /// Only SqlExprName nodes that are not part of a function call, member access or database
    /// link qualify.
    /// </summary>
    /// <param name="node">The expression node to check.</param>
    /// <param name="context">The transpiler context with symbol resolver and cache access.</param>
    /// <returns>
    /// <c>true</c> if the node is a UDF call without parentheses; otherwise, <c>false</c>.
    /// </returns>
    private static bool IsUdfCallWithoutParenthesis(SourceContext node, ContextType context)
    {
        // A name that is the callee of a call, part of a member access, or a database link is not
        // itself a bare call.
        bool isNotPartOfFunction = context.Parent is not SqlFunctionExpr
            && context.Parent is not SqlMemberAccessExpr
            && context.Parent is not OraDataBaseLinkRef;

        return node is SqlExprName nodeName
            && isNotPartOfFunction
            && OraUdfTransformationService.IsBareUserDefinedFunctionCall(nodeName, context);
    }

    /// <summary>
    /// Completes a defaulted-argument call with the callee's declared default expressions at the
    /// omitted positions. The call travels to the emitter as a generic SqlFunctionExpr, so a
    /// node that still names a procedure would otherwise emit with fewer arguments than the
    /// Snowflake stored procedure declares.
    /// </summary>
    private SqlArgumentList? CompleteSpecDefaultedArguments(
        SqlFunctionExpr sourceCall,
        SqlArgumentList? transformedArgumentList,
        ContextType ctx)
    {
        if (transformedArgumentList is null
            || !TryGetArgumentPlan(
                sourceCall,
                ctx.SymbolResolver.KeyFactory,
                key => ctx.SymbolResolver.GetSymbol(key),
                out System.Collections.Generic.List<Miberia.Ora.Sql.Ast.OraPlParameterDeclaration> planParameters,
                out System.Collections.Generic.List<int> sourcePositions))
        {
            return transformedArgumentList;
        }

        var currentParameters = transformedArgumentList.Arguments;
        // The completed list is positional and has one entry per planned parameter, so named
        // arguments are flattened to positional ones in plan order.
        var arguments = new System.Collections.Generic.List<SqlArgumentBase>(planParameters.Count);

        for (int slot = 0; slot < planParameters.Count; slot++)
        {
            int sourcePosition = sourcePositions[slot];
            // A source position past the end of the current arguments means the plan does not fit
            // this call, so the whole list is returned unchanged rather than partially completed.
            if (sourcePosition >= currentParameters.Count)
            {
                return transformedArgumentList;
            }

            // A negative source position marks a parameter the call omitted; its declared default
            // fills the slot. For example, positions [0, -1, 1] over arguments (a, b) produce (a,
            // default, b).
            arguments.Add(sourcePosition < 0
                ? Sql.Argument(EmitDeclaredDefault(planParameters[slot], sourceCall, ctx))
                : ToPositionalArgument(currentParameters[sourcePosition]));
        }

        return Sql.ArgumentList(arguments);
    }

    /// <summary>
    /// Emits the declaration's default expression transformed with the call as source
    /// context, so names resolve as if the source call had spelled the default out.
    /// </summary>
    private SqlExpr EmitDeclaredDefault(
        Miberia.Ora.Sql.Ast.OraPlParameterDeclaration parameter,
        SqlFunctionExpr sourceCall,
        ContextType ctx)
    {
        SqlExpr? defaultExpression = parameter.GetDefaultValue()?.GetExpressionValue();
        if (defaultExpression is null)
        {
            // A parameter with no declared default is filled with an explicit NULL literal, so the
            // argument count still matches the declaration.
            return Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));
        }

        // The default is transformed with the source call as context so that names in it resolve
        // as if they had been written at the call.
        Zenletia.Common.AST.IAst transformedNode = defaultExpression;
        OraToSnowTransformationUtils.ApplyTransformToSnow(
            ref transformedNode, ctx, EwiProcessor, LocationService, sourceCall);

        // If the transform yields something other than an expression, the untransformed default is
        // used rather than dropping the argument.
        return transformedNode as SqlExpr ?? defaultExpression;
    }

    private static SqlArgumentBase ToPositionalArgument(SqlArgumentBase argument)
    {
        return argument is SqlNamedArgument named
            ? Sql.Argument(named.Expr)
            : argument;
    }

    private static SqlFunctionExpr SourceFunctionCall(ContextType ctx, SqlFunctionExpr functionExpr)
    {
        return ctx.OriginalNode as SqlFunctionExpr ?? functionExpr;
    }

    /// <summary>
    /// Extracts the function name and argument list from the node if it is a function call.
    /// </summary>
    /// <param name="node">The expression node to extract from.</param>
    /// <param name="nodeName">When the method returns, the function name expression (or the node itself if not a function).</param>
    /// <param name="arguments">When the method returns, the argument list or <c>null</c> if not a function.</param>
    private static void GetFunctionProperties(SourceContext node, out SourceContext nodeName, out SqlArgumentList? arguments)
    {
        nodeName = node;
        arguments = null;
        if (node is SqlFunctionExpr functionExp)
        {
            nodeName = functionExp.Name;
            arguments = functionExp.ArgumentList;
        }
    }
}
