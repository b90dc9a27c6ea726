/*
 * Sets the shared context flag HasCreateOrDrop whenever a DROP TABLE statement is entered, then
 * hands on to the base logic.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDropTablePreprocess : BaseSearchAstDelegate<SqlDropTableStatement, TSqlPreProcessContext>
{
    protected override void EnterNodeLogic(SqlDropTableStatement node, TSqlPreProcessContext ctx)
    {
        // This pass only sets the flag to true and does not clear it.
        ctx.HasCreateOrDrop = true;
        base.EnterNodeLogic(node, ctx);
    }
}
