/*
 * Reports a temporary keyword inside a sequence. Instead of the generic sequence issue, it uses
 * the unsupported-temporary-keyword issue, and it leaves the issue arguments to the base class.
 */
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSqlTempOrTemporaryKeywordReplacer : PgBaseCommentSequenceOutEwiReplacer<SqlTemporaryStartOption>
    {
        protected override IssueName IssueToApply(SqlTemporaryStartOption node, PgToSnowContext ctx)
        {
            // This is the only override here, so applicability and comment position come from the
            // sequence base class.
            return IssueName.UnsupportedKeywordTemporary;
        }
    }
}
