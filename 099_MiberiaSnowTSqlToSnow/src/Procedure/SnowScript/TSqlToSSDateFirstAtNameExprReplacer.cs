/*
 * Replaces @@DATEFIRST, matched case-insensitively, when migrating to Snowflake Scripting. Inside
 * a Snowflake Scripting UDF it returns an inline week-start expression; elsewhere it registers
 * GET_WEEK_START_UDF with the UDF manager and emits a call to PUBLIC.GET_WEEK_START_UDF with no
 * arguments.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSDateFirstAtNameExprReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExpr, TSqlToSnowContext>
{
    private const string GetWeekStart = "GET_WEEK_START_UDF";

    public override PriorityLevel SCPriority => PriorityLevel.PriorityLevel100;

    protected override bool IsApplicable(TSqlAtNameExpr node, TSqlToSnowContext context)
        => context.ShouldMigrateToSnowScript
            && node.Name.Text.Equals("@@DATEFIRST", StringComparison.OrdinalIgnoreCase);

    protected override SqlExpr NewNode(TSqlAtNameExpr node, TSqlToSnowContext ctx)
    {
        if (ctx.IsUdfUseInSnowScriptUDF)
        {
            return SnowScriptUdfHelperInlineExpr.WeekStart();
        }

        // Registration is skipped when UdfManager is null, but the call is still emitted.
        ctx.UdfManager?.AddUDF(GetWeekStart, ctx);

        // The schema-qualified name is built as a single identifier string rather than as a
        // multi-part name.
        var nm = Sql.SingleNameExpr((SqlIdent)$"PUBLIC.{GetWeekStart}");
        var argList = Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase>(), default);
        return Sql.FunctionExpr(nm, argList);
    }
}
