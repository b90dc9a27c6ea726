/*
 * Comments out ORDER BY clauses that use DB2 ORDER OF table designators or INPUT SEQUENCE, tagging
 * them NotSupported with a message that names the construct.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using Zenletia.Common.Tools.Composition;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow {
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2OrderByReplacer : BaseCommentOutEwiReplacer<SqlOrderBy, Db2ToSnowContext>
    {
        /// <summary>
        /// Any other ORDER BY is not matched by this replacer.
        /// </summary>
        protected override bool IsApplicable(SqlOrderBy node, Db2ToSnowContext context) =>
            node.Columns.Any(x => x is Db2OrderOfTableDesignator || x is Db2InputSequence);

        protected override IssueName IssueToApply(SqlOrderBy node, Db2ToSnowContext ctx)
            => IssueName.NotSupported;

        protected override string[] EwiArguments(SqlOrderBy node, Db2ToSnowContext ctx) =>
            new[] { GetEwiMessage(node) };

        /// <summary>
        /// When both kinds appear, the message is ORDER BY ORDER OF; INPUT SEQUENCE is reported
        /// only when no ORDER OF column exists.
        /// </summary>
        private string GetEwiMessage(SqlOrderBy node)
        {
            if (!node.Columns.Any(x => x is Db2OrderOfTableDesignator))
                return "ORDER BY INPUT SEQUENCE";

            return "ORDER BY ORDER OF";
        }
    }
}
