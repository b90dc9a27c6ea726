/*
 * Marks a GRANT statement as a top-level code unit when the context says it is not inside a
 * procedure; grants inside procedures get no decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraGrantStatementPreProcess : BaseSearchAstDelegate<SqlGrantStatement, OraPreprocessContext>
    {
        protected override void Visit(SqlGrantStatement node, OraPreprocessContext ctx)
        {
            if (!ctx.IsInsideProcedure)
            {
                Decorations.SetIsTopLevelCodeUnit(node, ctx.ItemInstance);
            }
        }
    }
}
