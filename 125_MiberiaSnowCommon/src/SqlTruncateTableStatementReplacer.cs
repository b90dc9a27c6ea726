/*
 * Registers a top-level replacer for truncate-table statements under seven source-to-Snow
 * contracts; every such statement is replaced by a copy of itself.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.Common
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlTruncateTableStatementReplacer : BaseTopLevelReplaceAstDelegate<SqlTruncateTableStatement, SqlTruncateTableStatement, ToSnowContext>
    {
        protected override bool ReplaceTopLevel(SqlTruncateTableStatement node, ToSnowContext ctx, out SqlTruncateTableStatement result)
        {
            // Always reports a replacement. The copy passes true as the first Copy argument and
            // null for the other two, unlike the multi-table splitter, which passes default and a
            // one-name list.
            result = node.Copy(true, null, null, ctx);
            return true;
        }
    }
}
