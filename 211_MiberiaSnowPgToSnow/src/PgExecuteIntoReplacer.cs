using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary> Replaces the SqlExecuteBodyInto intoBody comment it out. As this is not supported.
    /// 
    /// EXECUTE 'on' INTO result;
    /// to
    /// NULL; --EXECUTE 'on' INTO result;
    /// 
    /// <see cref="SqlExecuteBodyInto"/>
    /// </summary>
    public class PgExecuteIntoReplacer : BaseCommentOutEwiReplacer<SqlExecuteBodyInto
        , PgToSnowContext>
    {
        /// <summary>
        /// Every EXECUTE ... INTO body gets the same issue; the base class comments the statement
        /// out and emits the NULL placeholder.
        /// </summary>
        protected override IssueName IssueToApply(SqlExecuteBodyInto node, PgToSnowContext ctx)
        {
            return IssueName.ExecuteIntoNoSupported;
        }
    }
}
