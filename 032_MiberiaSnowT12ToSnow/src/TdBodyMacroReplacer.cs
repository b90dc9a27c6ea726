/*
 * During T12-to-Snowflake SQL replacement, this stops traversal below any terminated statement
 * whose context parent is a TdCreateMacro. It applies only when the output is not being migrated
 * to Snowflake Scripting.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdBodyMacroReplacer : TdSingleReplaceAstDelegate<SqlStatementWithTermination, SqlStatementWithTermination, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlStatementWithTermination node, T12ToSnowReplacerContext context)
    {
        // A null context never applies, so the null check must stay ahead of the property reads.
        return context != null && !context.ShouldMigrateToSnowScript && context.Parent is TdCreateMacro;
    }

    protected override void BeforeChildren(SqlStatementWithTermination node, T12ToSnowReplacerContext ctx)
    {
        // Skipping children means no other delegate rewrites anything inside this macro-body
        // statement.
        ctx.Visitor.SkipChildren();
    }
}
