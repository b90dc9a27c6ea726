/*
 * Rewrites COLLATE clauses whose parent is a column definition into a COLLATE with one simple
 * name: the collation's full name with every ':' replaced by '-'.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQColumnCollateReplacer : SingleReplaceAstDelegate<SqlCollate, SqlCollate, BQToSnowContext>
    {
        protected override bool IsApplicable(SqlCollate node, BQToSnowContext context)
        {
            return context.Parent is SqlColumnDefinition;
        }

        protected override SqlCollate NewNode(SqlCollate node, BQToSnowContext ctx)
        {
            // For example, a full name x:y becomes the simple name x-y; COLLATE clauses under any
            // other parent stay as they are.
            string collationName = node.CollationName.GetName(NameFormat.Fullname).Replace(':', '-');
            return Sql.Collate(Sql.SimpleName(collationName));
        }
    }
}
