/*
 * Sets a flag on the shared context while the children of a T12 UPDATE statement are visited and
 * clears it afterwards, so other pre-processes can tell they are inside an UPDATE.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Marks the UPDATE-statement boundary so downstream name-resolution pre-processes can route
/// volatile-table column references through <c>table("X")</c> access form.
/// </summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdUpdateStatementVolatileFlagPreProcess
    : BaseSearchAstDelegate<TdUpdateStatement, T12PreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Critical;

    protected override void BeforeChildren(TdUpdateStatement node, T12PreProcessContext ctx)
    {
        ctx.IsInsideUpdateStatementForVolatile = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(TdUpdateStatement node, T12PreProcessContext ctx)
    {
        // The flag is a boolean rather than a depth count, so it is false after the children of
        // any UPDATE finish.
        ctx.IsInsideUpdateStatementForVolatile = false;
        base.AfterChildren(node, ctx);
    }
}
