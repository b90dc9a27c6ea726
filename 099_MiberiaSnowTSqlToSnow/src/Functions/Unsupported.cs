/*
 * Three replacement delegates for T-SQL function calls, each chosen by the function name in its
 * SelectionKey. HOST_NAME becomes a CURRENT_IP_ADDRESS call carrying an issue decoration.
 * IDENTITY, outside Snow Scripting migration, becomes a NEXTVAL reference on a temporary sequence,
 * and a JavaScript IdentityHelper call with the seed and increment is stored on the context for
 * the embedded statement. INDEXPROPERTY calls flagged as statistics-on-index rows become the
 * literal 0, and their children are not visited.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.TSqlToSnow.Functions;

[System.ComponentModel.Composition.Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlHostNameFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    private const string HostName = "HOST_NAME";

    protected override object SelectionKey => HostName;

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The issue is attached to the new CURRENT_IP_ADDRESS node rather than to the original
        // call.
        var targetFunc = Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_IP_ADDRESS"));
        this.EwiProcessor.AddEwiDecoration(targetFunc, ctx, IssueName.HostNameFunction);
        return targetFunc;
    }
}

[System.ComponentModel.Composition.Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[System.ComponentModel.Composition.Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlIdentityFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlEmbeddedStatementContext>
{
    private const string NextVal = "NEXTVAL";
    private const string TempSeqName = "SnowConvert_Temp_Seq";

    protected override object SelectionKey => "IDENTITY";

    /// <summary>
    /// When the statement is migrated to Snow Scripting, this delegate does not apply and the call
    /// is left for other handling.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlEmbeddedStatementContext context)
        => !context.ShouldMigrateToSnowScript;

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx)
    {
        AddIdentityHelperCall(node, ctx);
        // The call itself becomes `SnowConvert_Temp_Seq.NEXTVAL`; the seed and increment travel
        // separately through the helper call.
        return Sql.QualifiedNameExpr(Sql.SingleNameExpr(TempSeqName), Sql.SingleNameExpr(NextVal));
    }

    private static void AddIdentityHelperCall(SqlFunctionExpr node, TSqlEmbeddedStatementContext context)
    {
        // Seed and increment stay at 1 unless the call has exactly three arguments (type, seed,
        // increment); with one or two arguments the defaults are used.
        int seed = 1;
        int increment = 1;

        if (node.ArgumentList.Arguments.Count == 3)
        {
            seed = ExtractArgumentValue(node.ArgumentList.Arguments[1]);
            increment = ExtractArgumentValue(node.ArgumentList.Arguments[2]);
        }

        var helperCall = Js.Call(
            Js.SingleAccess("IdentityHelper"),
            Js.Literal(Js.Int(seed)),
            Js.Literal(Js.Int(increment))
        );

        // The assignment overwrites any helper call already stored on this context, so the last
        // IDENTITY processed wins.
        context.IdentityHelperCall = Js.ExpressionStat(helperCall);
    }

    private static int ExtractArgumentValue(SqlArgumentBase argument)
    {
        // Named arguments, non-literals, null literals and unparsable text all yield 1; for
        // example, '100' gives 100, '-5' gives -5 and '1.5' gives 1.
        if (argument is not SqlArgument sqlArg) return 1;
        if (sqlArg.Expr is not SqlLiteralExpr literalExpr) return 1;
        if (literalExpr.Literal is not { } literal) return 1;
        var literalText = literal.Text;
        if (int.TryParse(literalText, out int value)) return value;
        return 1;
    }
}

[System.ComponentModel.Composition.Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public sealed class TSqlIndexPropertyIsStatisticsReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.Highest;

    protected override object SelectionKey => "INDEXPROPERTY";

    /// <summary>
    /// Only calls decorated as statistics-on-index rows are replaced; other INDEXPROPERTY calls
    /// stay as they are.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
        => TSqlIndexPropertyDecorations.IsStatisticsOnIndexRow(node, ctx.ItemInstance);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Migration status is recorded on the original call, and only when the original node is a
        // function expression.
        if (ctx.OriginalNode is SqlFunctionExpr original)
        {
            Miberia.Snow.Assessment.Decorations.AssessmentDecorations.SetMigrationStatus(
                original, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }
        return Sql.SignedNumericLiteral(0);
    }

    protected override void BeforeChildren(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The whole call is replaced by a constant, so its arguments are not visited.
        ctx.Visitor.SkipChildren();
    }
}
