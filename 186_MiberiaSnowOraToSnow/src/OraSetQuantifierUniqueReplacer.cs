/*
 * Replaces Oracle's UNIQUE set quantifier with DISTINCT, its standard equivalent; NewNode builds a
 * fresh quantifier without reading anything from the original node.
 */
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSetQuantifierUniqueReplacer : OraSingleReplaceAstDelegate<OraSetQuantifierUnique, SqlSetQuantifierDistinct, OraToSnowContext>
    {
        protected override SqlSetQuantifierDistinct NewNode(OraSetQuantifierUnique node, OraToSnowContext ctx)
        {
            return Sql.SetQuantifierDistinct();
        }
    }
}
