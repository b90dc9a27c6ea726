/*
 * Wraps a select body in a select expression when it is the value of a Pg assignment or a local
 * variable assignment, so the query is treated as an expression. The replacer is exported for the
 * Pg, GP, Nz and RS conversions to Snow.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgVariableValueReplacer : SingleReplaceAstDelegate<SqlSelectBody, SqlSelectExpr, PgToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// A select body under any other parent is left as it is.
    /// </summary>
    protected override bool IsApplicable(SqlSelectBody node, PgToSnowContext context) => context.Parent is PgAssignStat or SqlLocalVariableAssignExpression;

    /// <summary>
    /// The body is first wrapped in a Select and then in a SelectExpr.
    /// </summary>
    protected override SqlSelectExpr NewNode(SqlSelectBody node, PgToSnowContext ctx) => Sql.SelectExpr(Sql.Select(node));
}
