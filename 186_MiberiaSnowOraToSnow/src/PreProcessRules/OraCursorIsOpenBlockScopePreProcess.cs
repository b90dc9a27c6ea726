/*
 * At each PL/SQL block, hands the block to OraCursorIsOpenScopeFinalizer, which turns the %ISOPEN
 * usage gathered on that block into flag decorations.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCursorIsOpenBlockScopePreProcess : BaseSearchAstDelegate<OraPlSqlBlock, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void Visit(OraPlSqlBlock node, OraPreprocessContext ctx)
        {
            OraCursorIsOpenScopeFinalizer.Finalize(node, ctx);
        }
    }
}
