using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Common;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Db2ToSnow
{
    /// <summary>
    /// INCLUDE column lists are commented out and reuse the data-change factor warning.
    /// </summary>
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2IncludeColumnsReplacer : BaseCommentOutEwiReplacer<Db2IncludeColumns, Db2ToSnowContext>
    {
        protected override IssueName IssueToApply(Db2IncludeColumns node, Db2ToSnowContext ctx)
        {
            return IssueName.CursorDataChangeFactorNotSupported;
        }
    }
}
