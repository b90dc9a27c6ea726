/*
 * Consumes the IsProcedureWithCaseWithoutElse flag for each procedure. When the flag is set, it
 * places the case-without-else decoration on the first DECLARE in the dollar-quoted body, or on
 * the dollar-quoted body itself when there is no DECLARE. The flag is then reset so the next
 * procedure starts clear.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow;


[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSProcedureWithCaseWithoutElsePreProcess :
    BaseSearchAstDelegate<SqlCreateProcedure, RSToSnowPreProcessContext>
{
    protected override void Visit(SqlCreateProcedure node, RSToSnowPreProcessContext ctx)
    {
        // A null flag counts as false.
        if (ctx.IsProcedureWithCaseWithoutElse.GetValueOrDefault())
        {
            ProcedureHasDeclare(node,ctx);
        }
        
        // Reset even when the body was not decorated, so the flag never carries over to the next
        // procedure.
        ctx.IsProcedureWithCaseWithoutElse = false;
    }

    /// <summary>
    /// Verify the procedure has any declare statement to place the decoration on declare else on the procedure body
    /// </summary>
    /// <param name="procedure">procedure</param>
    /// <param name="context">pre-process context</param>
    private void ProcedureHasDeclare(SqlCreateProcedure procedure, RSToSnowPreProcessContext context)
    {
        // A body that is not dollar-quoted gets no decoration.
        if(((procedure.RoutineBody as SqlRoutineBodyDefinition)?.RoutineOptions as SqlRoutineBodyDollarQuote) is not { } dollarQuote)
            return;

        // Only the first DECLARE receives the decoration, even when several exist.
        var declareStatement =  dollarQuote.Statements
            .Where(x => x is RSStat{Stat : SqlDeclareStatement}).Select(x => (SqlDeclareStatement)((RSStat)x).Stat)
            .FirstOrDefault();

        if (declareStatement is not null)
        {
            RSDecorations.SetProcedureHasCaseWithoutElseClause(declareStatement, context.ItemInstance);
        }
        else
        {
            RSDecorations.SetProcedureHasCaseWithoutElseClause(dollarQuote, context.ItemInstance);
        }
    }
}
