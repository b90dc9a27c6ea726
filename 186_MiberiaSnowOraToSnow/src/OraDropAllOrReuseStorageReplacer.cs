/*
 * Exports, under the "Ora->Snow" key, a BaseRemoveNodeReplacer for OraDropAllOrReuseStorage nodes
 * that applies only inside a truncate-table statement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDropAllOrReuseStorageReplacer : BaseRemoveNodeReplacer<OraDropAllOrReuseStorage, OraToSnowContext>
    {
        /// <summary>
        /// Under any other parent, this delegate does not match the node.
        /// </summary>
        protected override bool IsApplicable(OraDropAllOrReuseStorage node, OraToSnowContext ctx) 
            => ctx.Parent is Miberia.AnsiSql.AST.SqlTruncateTableStatement;
    }
}
