using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Decorates the local variable declarations of a procedure with the seconds-interval rewrite planned for them by <see cref="TdSecondsIntervalVariableAdmitter" />.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdSecondsIntervalVariablePreProcess : BaseSearchAstDelegate<SqlCreateProcedure, T12PreProcessContext>
{
    protected override void Visit(SqlCreateProcedure node, T12PreProcessContext ctx)
    {
        // Without an item instance there is nothing to attach decorations to.
        if (ctx.ItemInstance == null)
        {
            return;
        }

        // Each planned declaration gets its own decoration; declarations absent from the plan are
        // left undecorated.
        foreach ((ICompound declaration, SecondsIntervalRewriteKind plan) in TdSecondsIntervalVariableAdmitter.Plan(node))
        {
            TdDecorations.SetSecondsIntervalRewriteKind(declaration, ctx.ItemInstance, plan);
        }
    }
}
