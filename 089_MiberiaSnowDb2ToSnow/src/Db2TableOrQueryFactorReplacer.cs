/*
 * Comments out, with a not-supported issue, a table reference that names a view when it appears
 * anywhere inside a DB2 DELETE statement.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2TableOrQueryFactorReplacer : BaseCommentOutEwiReplacer<SqlTableOrQueryFactor, Db2ToSnowContext>
    {
        protected override IssueName IssueToApply(SqlTableOrQueryFactor node, Db2ToSnowContext ctx)
        {
            return IssueName.TV_DbDefinition_NotSupported;
        }

        /// <summary>
        /// The ancestor check runs first, so the symbol resolver is consulted only inside a DELETE;
        /// the view lookup uses only the unqualified name.
        /// </summary>
        protected override bool IsApplicable(SqlTableOrQueryFactor node, Db2ToSnowContext context)
            => IsParentInvalidTarget(context)
            && context.SymbolResolver.IsView(node.TableOrQuery.GetName(NameFormat.OnlyName));

        private bool IsParentInvalidTarget(Db2ToSnowContext context)
        {
            return context.GetParents().HasOfType<DB2.Sql.Ast.Db2DeleteStatement>(context);
        }
    }
}
