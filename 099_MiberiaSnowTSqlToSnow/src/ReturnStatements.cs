/*
 * Converts T-SQL RETURN statements into Snowflake Scripting returns.
 * TSqlToSSReturnResultsetsEmitter builds result-set variable declarations and return forms: RETURN
 * TABLE(name) for a single result set, and return_arr or the base class's multi-result form
 * otherwise. TSqlToSSReturnStatementReplacer rewrites each return inside a script node. It picks a
 * dynamic result-set return, a result-set return, RETURN 0 or a normalized numeric status, and
 * records what it built in context lists. TSqlToSSReturnWithDropsReplacer puts the context's
 * pending DROP TABLE statements in front of a return and then empties that list.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.SqlEmitExt;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Static helpers shared by the return replacer and callers that declare the procedure's result-set
/// variable; the single-set forms all refer to the variable by the name passed in.
/// </summary>
public class TSqlToSSReturnResultsetsEmitter: SqlReturnResultsetsEmitter
{
    /// <summary>
    /// Alias of the lone NULL column in the empty placeholder query, so that query still has a
    /// named column.
    /// </summary>
    private const string EmptyResultSetColumnName = "EMPTY_RESULT_SET";

    public static void GetReturnVariableDeclaration(
        int resultsetCount,
        List<SqlDeclarationItemWithSemiColon> declarationStatementList,
        string resultSetName,
        bool initializeEmpty = false)
    {
        // With more than one result set the named variable is not declared; the base class adds
        // its own multi-set variables. Counts of zero or below take the single-set path.
        if (resultsetCount > 1)
        {
            AddMultipleResultsetsDeclarationVariables(declarationStatementList);
            return;
        }

        declarationStatementList.Add(
            Sql.DeclarationItemWithSemiColon(BuildSingleResultsetDeclaration(
                resultSetName,
                initializeEmpty)));
    }

    /// <summary>
    /// A count of exactly 1 yields RETURN TABLE(name) with a terminating semicolon. Any other
    /// count, including zero, goes to the base class's multiple-result form.
    /// </summary>
    public static SqlStat EmitReturnStat(int resultsetCount, string resultSetName)
    {

        if (resultsetCount == 1)
        {
            return Sf.Stat(EmitSingleResultSetReturn(resultSetName), true);
        }
        else
        {
            return EmitReturnStatForMultipleResultsets();
        }
    }

    public static SqlReturnStatement EmitSingleResultSetReturn(string resultSetName)
    {
        var functionExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("TABLE"),
            Sql.ArgumentList(
                Sql.Argument(Sql.SingleNameExpr(resultSetName))));

        return Sql.ReturnStatement(functionExpr);
    }

    /// <summary>
    /// Returns the return_arr variable, which the multi-set declarations are expected to provide.
    /// </summary>
    public static SqlReturnStatement EmitMultipleResultSetReturn() => Sql.ReturnStatement(Sql.SingleNameExpr("return_arr"));

    /// <summary>
    /// Builds "name := (query);", which captures a query's rows in the result-set variable.
    /// </summary>
    public static SqlStat EmitSingleNameAsignment(ISqlSetQuery query, string resultSetName)
    {
        var resultSetVariable = Sql.SimpleName(resultSetName);
        var selectExpr = Sql.SelectExpr(query);
        var assingStat = Sf.AssignStat(resultSetVariable, selectExpr);
        return Sf.Stat(assingStat, true);
    }

    private static SfResultsetDeclaration BuildSingleResultsetDeclaration(string resultSetName, bool initializeEmpty)
    {
        // Without initialization the variable is declared bare; otherwise it defaults to an empty
        // query, so a later RETURN TABLE(name) has a result set to return.
        if (!initializeEmpty)
        {
            return Sf.ResultsetDeclaration(Sql.SimpleName(resultSetName));
        }

        return Sf.ResultsetDeclaration(
            Sql.SimpleName(resultSetName),
            Sf.DefaultMode(),
            Sql.NestedQuery(BuildEmptyResultSetQuery()));
    }

    private static SqlSelect BuildEmptyResultSetQuery()
    {
        var selectedColumn = Sql.ExprAlias(
            Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null)),
            Sql.AsClause(Sql.SimpleName(EmptyResultSetColumnName), true));
        // 1 = 0 never holds, so the query yields zero rows but still has the EMPTY_RESULT_SET
        // column.
        var alwaysFalseCondition = Sql.Eql(
            Sql.LiteralExpr(Sql.Literal("1", LiteralKind.Integer)),
            Sql.LiteralExpr(Sql.Literal("0", LiteralKind.Integer)));

        return Sql.Select(Sql.SelectBody(
            columns: Sequence.Create<SqlExpr, SqlComma>(
                selectedColumn),
            selectBodyClauses: Sql.SelectBodySequence(
                Sql.WhereClause(alwaysFalseCondition))));
    }
}

/// <summary>
/// Registered for both the TSql-&gt;Snow and Sy-&gt;Snow pipelines.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSReturnStatementReplacer : SqlReturnStatementReplacer
{
    /// <summary>
    /// Status a T-SQL procedure reports when it returns without a value; it is also the COALESCE
    /// fallback for a NULL status.
    /// </summary>
    private const int DefaultProcedureStatus = 0;

    private readonly IOutParameterHelper _OutParameterHelper;

    [ImportingConstructor]
    public TSqlToSSReturnStatementReplacer([Import("TSql->Snow", AllowDefault = true)] IOutParameterHelper outParameterHelper)
    {
        _OutParameterHelper = outParameterHelper;
    }

    /// <summary>
    /// May be null, because the import allows a default; StatusReachesTheCaller treats null as "no
    /// output parameters".
    /// </summary>
    protected virtual IOutParameterHelper OutParameterHelper => _OutParameterHelper;

    protected override bool IsApplicable(SqlReturnStatement node, Common.ToSnowContext context)
    {
        // This direct cast assumes the pipeline always passes a TSqlToSnowContext here.
        var ssContext = (TSqlToSnowContext)context;
        return ssContext.ShouldMigrateToSnowScript && ssContext.IsInsideScriptNode();
    }

    protected override SqlReturnStatement NewNode(SqlReturnStatement node, Common.ToSnowContext ctx)
    {
        if (ctx is not TSqlToSnowContext context)
        {
            return base.NewNode(node, ctx);
        }
        var converted = ConvertReturn(node, context);
        // A null conversion is passed on as null.
        if (converted is null)
        {
            return null;
        }
        // Valueless returns and scalar returns are collected in the context so later steps can
        // find them. A return can be added to both lists.
        if (!node.ReturnValue.HasValue && context.IsInsideProcedure)
        {
            context.ValuelessSourceReturns.Add(converted);
        }
        if (Procedure.SnowScript.Utils.TSqlCapturedResultSetReturnRewriter.IsScalarReturn(converted))
        {
            context.ScalarReturns.Add(converted);
        }
        return converted;
    }

    private SqlReturnStatement ConvertReturn(SqlReturnStatement node, TSqlToSnowContext context)
    {
        // Only a valueless RETURN can become a dynamic result-set return, and only when the
        // procedure has no static result sets; otherwise the static result-set branch below
        // handles it.
        if (!node.ReturnValue.HasValue)
        {
            var dynamicResult = BuildDynamicResultSetReturn(context);
            if (dynamicResult is not null && !DeliversResultSets(context))
            {
                return dynamicResult;
            }
        }

        if (DeliversResultSets(context))
        {
            var resultSetCount = context.ProcedureResultSetCount;
            var result = BuildResultSetReturn(resultSetCount);
            if (result is not null)
            {
                // A RETURN with a status in a procedure that returns result sets loses its value.
                // The statement gets an EWI noting that the status return was not removed.
                if (node.ReturnValue.HasValue)
                {
                    MarkStatusReview(result, context);
                }
                return result;
            }
        }

        // A bare RETURN in a procedure whose status the caller can see becomes RETURN 0, matching
        // T-SQL's implicit status.
        if (!node.ReturnValue.HasValue && StatusReachesTheCaller(context))
        {
            return node.Copy(returnValue: Sql.LiteralExpr(DefaultProcedureStatus), trackerTokenSource: context);
        }

        // A value-carrying return that reaches the caller is rebuilt only when its status has a numeric type.
        if (node.ReturnValue.HasValue && node.ReturnValue.Value is SqlExpr statusExpression && StatusReachesTheCaller(context))
        {
            // The type is solved on the original expression, because the rewritten one may no
            // longer resolve against its data source.
            var status = ResolveStatusType(SourceStatusExpression(statusExpression, context), context);
            var visibleStatus = BuildCallerVisibleStatus(statusExpression, status, context);
            if (visibleStatus is not null)
            {
                return node.Copy(returnValue: visibleStatus, trackerTokenSource: context);
            }
        }
        return base.NewNode(node, context);
    }

    private static SqlReturnStatement BuildDynamicResultSetReturn(TSqlToSnowContext context)
    {
        // Uses the nearest enclosing T-SQL routine body; outside one there is no dynamic return.
        var routine = context.GetParents().FirstOfType<TSqlRoutineBody>(context);
        if (routine is null)
        {
            return null;
        }

        var resultSetCount = TSqlDecorations.GetProcedureResultsetCount(
            routine,
            context.ItemInstance);
        // A negative count means the routine has no usable count. Besides that, the routine must
        // be a dynamic procedure callee or have a multiple-result contract.
        if (resultSetCount < 0 ||
            (!TSqlDecorations.IsDynamicProcedureCallee(routine, context.ItemInstance) &&
            !TSqlDecorations.HasDynamicProcedureMultipleResultContract(
                routine,
                context.ItemInstance)))
        {
            return null;
        }

        // The routine is marked before the return is built, so other passes can tell that its
        // result is returned dynamically.
        TSqlDecorations.MarkDynamicProcedureResultReturn(
            routine,
            context.ItemInstance);

        // A multiple-result contract forces return_arr even for one result set. For example, count
        // 1 on a dynamic callee with no contract gives RETURN TABLE(ProcedureResultSet).
        return resultSetCount > 1 ||
               TSqlDecorations.HasDynamicProcedureMultipleResultContract(
                   routine,
                   context.ItemInstance)
            ? TSqlToSSReturnResultsetsEmitter.EmitMultipleResultSetReturn()
            : TSqlToSSReturnResultsetsEmitter.EmitSingleResultSetReturn("ProcedureResultSet");
    }

    private void MarkStatusReview(
        SqlReturnStatement result,
        TSqlToSnowContext context)
    {
        this.EwiProcessor.AddEwiDecoration(
            result,
            context,
            IssueName.NoneStatusReturnNotRemoved,
            CommentPos.Line);
    }

    /// <summary>
    /// Missing argument symbols are treated as an empty parameter list. The helper is used as
    /// TSqlOutParameterHelper to extend an existing return with the output parameters.
    /// </summary>
    protected virtual SqlReturnStatement GetOutputParameterReturnExpression(SqlReturnStatement node, Common.ToSnowContext ctx)
    {
        var parameters = ctx.ArgumentSymbols ?? new List<IParameterSymbol>();
        return (OutParameterHelper as TSqlOutParameterHelper).BuildReturnStatementWithExistingReturn(
            node, parameters, ctx.ItemInstance);
    }

    /// <summary>
    /// True only for a procedure whose result-set count is positive.
    /// </summary>
    private static bool DeliversResultSets(TSqlToSnowContext ctx)
        => ctx.IsInsideProcedure && ctx.ProcedureResultSetCount > 0;

    /// <summary>
    /// EmitReturnStat wraps the return with its semicolon; this unwraps it. It yields null when the
    /// emitted statement has no such wrapper or is not a return, and ConvertReturn then tries its
    /// other branches.
    /// </summary>
    private static SqlReturnStatement BuildResultSetReturn(int resultSetCount)
        => TSqlToSSReturnResultsetsEmitter.EmitReturnStat(resultSetCount, "ProcedureResultSet") is ISqlStatementWithTermination s
            ? s.GetStatement() as SqlReturnStatement
            : null;

    /// <summary>
    /// The statement's value as it leaves the procedure. Integral statuses pass through;
    /// any other numeric one is carried by the nearest NUMBER, whose integral part is kept
    /// so a fractional status cannot differ between TSQL and Snowflake.
    /// </summary>
    private static SqlExpr BuildCallerVisibleStatus(
        SqlExpr status,
        Miberia.AnsiSql.SymbolTable.SqlSymbolType type,
        TSqlToSnowContext ctx)
    {
        // A null result means "keep the return as it is". Integer literals already match in both
        // dialects.
        if (IsIntegerLiteral(status))
        {
            return null;
        }
        // Statuses with an unknown or non-numeric type are not rewritten.
        if (type is null || !ctx.Mappings.NumericTypes.Contains(type.Value))
        {
            return null;
        }
        var visibleStatus = status;
        // A non-integral numeric status, such as a DECIMAL variable, is truncated and cast to
        // NUMBER, which drops its fractional part.
        if (!ctx.Mappings.IntegerTypes.Contains(type.Value))
        {
            visibleStatus = Sql.ExplicitCast(
                TSqlIntegerDivisionTruncation.Truncate(visibleStatus),
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Number)));
        }
        // Any non-literal expression could be NULL at run time, so it is wrapped as COALESCE(expr,
        // 0). For example, an INT variable @s becomes COALESCE(@s, 0), while the literal 2.5 only
        // gets the truncation cast.
        if (!IsNumericLiteral(status))
        {
            visibleStatus = SubstituteTheNullStatus(visibleStatus);
        }
        // If neither rewrite applied, no change is signalled by returning null.
        return ReferenceEquals(visibleStatus, status) ? null : visibleStatus;
    }

    private static bool IsIntegerLiteral(SqlExpr status)
        => status is SqlLiteralExpr { Literal: { Kind: LiteralKind.Integer } };
    private static bool IsNumericLiteral(SqlExpr status)
        => status is SqlLiteralExpr { Literal: { Kind: LiteralKind.Integer or LiteralKind.Decimal } };

    private static Miberia.AnsiSql.SymbolTable.SqlSymbolType ResolveStatusType(SqlExpr sourceStatus, TSqlToSnowContext ctx)
        => ctx.TypeSolver.GetType(
            sourceStatus,
            key => ctx.SymbolResolver.GetSymbol(key));

    /// <summary>
    /// Types must be computed on the expression referring to the data source,
    /// which is no longer available once the statement has been rewritten.
    /// </summary>
    private static SqlExpr SourceStatusExpression(SqlExpr status, TSqlToSnowContext ctx)
    {
        // Uses the value of the original return node when there is one; otherwise it uses the
        // expression as given.
        if (ctx.OriginalNode is SqlReturnStatement { ReturnValue: { HasValue: true, Value: SqlExpr sourceExpression } })
        {
            return sourceExpression;
        }
        return status;
    }

    private static SqlExpr SubstituteTheNullStatus(SqlExpr status)
    {
        var arguments = Sequence.Create<SqlArgumentBase, SqlComma>(
            Sql.Argument(status),
            Sql.Argument(Sql.LiteralExpr(DefaultProcedureStatus)));

        return Sql.FunctionExpr(
            Sql.SingleNameExpr("COALESCE"),
            Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// The status is visible only from a procedure that returns no result sets and has no output
    /// parameters. Output parameters take over the return channel.
    /// </summary>
    private bool StatusReachesTheCaller(TSqlToSnowContext ctx)
    {
        // Outside a procedure, or when result sets are returned, RETURN carries no caller-visible
        // status.
        if (!ctx.IsInsideProcedure || ctx.ProcedureResultSetCount > 0)
        {
            return false;
        }
        // Any argument that can serve as an output stops the status from reaching the caller.
        return ctx.ArgumentSymbols is not { } arguments
            || OutParameterHelper is null
            || !arguments.Any(parameter => OutParameterHelper.IsOutParameter(parameter));
    }
}

[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSReturnWithDropsReplacer : TSqlStatHandler
{
    /// <summary>
    /// Applies only to a script-migrated return while DROP TABLE statements are pending in the
    /// context.
    /// </summary>
    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        var hasDeclarations = context.DropTableStatements is not null && context.DropTableStatements.Count > 0;
        return context.ShouldMigrateToSnowScript &&
               node.Stat is Miberia.AnsiSql.AST.SqlReturnStatement &&
               hasDeclarations;
    }

    public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
    {
        // The array holds every pending drop followed by the return, so the drops run before
        // control leaves.
        result = new SqlStat[ctx.DropTableStatements.Count + 1];
        ctx.DropTableStatements.CopyTo(result);
        // Adds a terminating semicolon when the source return had none.
        var returnStat = node.Semicolon.HasValue
            ? node
            : TSql.Stat(node.Stat, true);
        result[ctx.DropTableStatements.Count] = returnStat;
        // Clearing the list means the drops are emitted once, before this return. A later return
        // in the same context does not match IsApplicable until new drops are queued.
        ctx.DropTableStatements.Clear();
        return true;
    }
}
