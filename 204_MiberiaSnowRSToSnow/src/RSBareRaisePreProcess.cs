/*
 * A bare RAISE, as judged by RSRaiseUtils.IsBareRaise, marks each enclosing exception handler,
 * compound block and CREATE PROCEDURE as holding one, keyed by ctx.ItemInstance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSBareRaisePreProcess : BaseSearchAstDelegate<PgRaiseStat, RSToSnowPreProcessContext>
    {
        protected override bool IsApplicable(PgRaiseStat node, RSToSnowPreProcessContext ctx)
            => RSRaiseUtils.IsBareRaise(node);

        protected override void EnterNodeLogic(PgRaiseStat node, RSToSnowPreProcessContext ctx)
        {
            // Every matching ancestor is marked, not just the nearest, so an outer procedure also
            // learns of a raise inside a handler.
            foreach (var parent in ctx.GetParents())
                if (parent is ICompound compound && (parent is SqlExceptionHandler or SqlCompoundStat or SqlCreateProcedure))
                    compound.MarkHasBareRaise(ctx.ItemInstance);
        }
    }
}
