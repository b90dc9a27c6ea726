/*
 * Replaces a T-SQL SET ROWCOUNT statement, during Snow Script migration, with an inline INT
 * variable declaration. Decorations found on the original statement decide the form. A row counter
 * name yields a counter initialised to 0. Otherwise a snapshot variable name yields a variable
 * holding a DECODE of the rowcount limit. IsApplicable and NewNode share GetSource and
 * TryBuildValue, so both inspect the same statement and limit expression.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSSetRowcountVariableReplacer : BaseTopLevelReplaceAstDelegate<TSqlSimpleSetStatement, SqlStat, TSqlToSnowContext>
{
    private readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlToSSSetRowcountVariableReplacer(
        ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    public override PriorityLevel SCPriority => PriorityLevel.REPLACE;

    protected override bool IsApplicable(TSqlSimpleSetStatement node, TSqlToSnowContext context)
    {
        if (!context.ShouldMigrateToSnowScript || !TSqlSetRowcountUtils.IsSetRowcount(node))
            return false;

        var source = GetSource(node, context);
        // A row counter decoration alone is enough; the snapshot path also needs a limit that
        // builds to a variable reference.
        if (TSqlDecorations.GetRowcountRowCounter(source, context.ItemInstance) is not null)
            return true;

        return TSqlDecorations.GetRowcountSnapshotVariable(source, context.ItemInstance) is not null
            && TryBuildValue(source, context, out _);
    }

    protected override SqlStat NewNode(TSqlSimpleSetStatement node, TSqlToSnowContext ctx)
    {
        var source = GetSource(node, ctx);
        // The counter path takes precedence, so when both decorations are present only the counter
        // is declared.
        if (TSqlDecorations.GetRowcountRowCounter(source, ctx.ItemInstance) is { } counterName)
            return Declare(counterName, Sql.LiteralExpr(0));

        TryBuildValue(source, ctx, out var previous);
        TryBuildValue(source, ctx, out var current);
        // DECODE(previous, 0, NULL, NULL, -1, current) maps the limit: 0 becomes NULL, NULL
        // becomes -1, and any other value yields current; e.g. a limit variable holding 10 gives
        // 10.
        var decode = Sql.FunctionExpr(
            Sql.SingleNameExpr("DECODE"),
            Sql.ArgumentList((List<SqlArgumentBase>)[
                Sql.Argument(previous),
                Sql.Argument(Sql.LiteralExpr(0)),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null))),
                Sql.Argument(Sql.SignedNumericLiteral(-1, null)),
                Sql.Argument(current)]));
        return Declare(TSqlDecorations.GetRowcountSnapshotVariable(source, ctx.ItemInstance) ?? string.Empty, decode);
    }

    /// <summary>
    /// Builds name INT := value and wraps it as a Snowflake inline declaration statement.
    /// </summary>
    private static SqlStat Declare(string name, SqlExpr value)
    {
        var declare = Sql.LocalVariableDeclare(
            Sql.NameList(Zenletia.Common.AST.Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(name))),
            Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int))),
            Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)), value));
        return Sf.Stat(Sf.InlineDeclaration(declare));
    }

    /// <summary>
    /// Prefers the context's original node, where the rowcount decorations are looked up, and falls
    /// back to the current node when there is none or it is another statement type.
    /// </summary>
    private static TSqlSimpleSetStatement GetSource(TSqlSimpleSetStatement node, TSqlToSnowContext ctx) =>
        ctx.OriginalNode as TSqlSimpleSetStatement ?? node;

    /// <summary>
    /// Succeeds only when the builder succeeds and its result is a host parameter name, so a limit
    /// that builds to any other expression is rejected.
    /// </summary>
    private bool TryBuildValue(TSqlSimpleSetStatement source, TSqlToSnowContext ctx, out SqlExpr value) =>
        TSqlRowcountLimitBuilder.TryBuildLimitExpression(source.Argument.GetExpr(), ctx, procedureVariableTransformationProvider, out value)
        && value is SqlHostParameterName;
}
