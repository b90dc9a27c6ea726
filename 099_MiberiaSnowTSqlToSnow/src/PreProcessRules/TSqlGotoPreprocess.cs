using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// GOTO statements OUTSIDE routine bodies (procedures/functions).
/// Flags the preprocess context as holding a GOTO label.
///
/// GOTO statements INSIDE routine bodies are handled by
/// TSqlGotoInsideProcedurePreprocess.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlGotoPreprocess : BaseSearchAstDelegate<SqlGoto, TSqlPreProcessContext>
{
    /// <summary>
    /// The exact complement of the in-routine check, so the two GOTO rules never both fire on one
    /// statement.
    /// </summary>
    protected override void Visit(SqlGoto node, TSqlPreProcessContext ctx)
    {
        if (ctx.IsInsideProcedure || ctx.IsInsideFunction)
        {
            return;
        }

        ctx.SetHasGotoLabel();
    }
}
