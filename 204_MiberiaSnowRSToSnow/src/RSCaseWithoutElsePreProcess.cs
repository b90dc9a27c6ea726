using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Flags any CASE statement inside a procedure that lacks an ELSE clause, both on the
    /// context and on the statement itself, so the translation can account for it.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSCaseWithoutElsePreProcess : BaseSearchAstDelegate<SqlCaseStatement, RSToSnowPreProcessContext>
    {
        protected override void Visit(SqlCaseStatement node, RSToSnowPreProcessContext ctx)
        {
            // A CASE that has an ELSE, or one outside a procedure, sets neither flag.
            if (node.ElseCase.HasValue || !ctx.IsInsideProcedure)
                return;

            // The context flag covers the whole procedure, while the node decoration marks this
            // particular statement.
            ctx.IsProcedureWithCaseWithoutElse = true;
            node.SetProcedureHasCaseWithoutElseClause(ctx.ItemInstance);
        }
    }
}
