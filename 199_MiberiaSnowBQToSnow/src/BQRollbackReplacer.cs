using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Remove ROLLBACK TRANSACTION or WORK options. 
    /// It would be a left a very simple rollback statement since what user sends is a query with independent blocks to be processed .
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQRollbackReplacer :
        TopLevelUnitReplaceAstDelegate<SqlRollback, SqlRollback, BQToSnowContext>
    {
        protected override bool ReplaceTopLevel(SqlRollback node, BQToSnowContext ctx, out SqlRollback result)
        {
            result = node;

            // A plain ROLLBACK stays the same node. Only WORK or TRANSACTION triggers a copy, and
            // the copy also clears the options.
            if (node.WorkOrTransaction.Value?.Kind is Keyword.Work or Keyword.Transaction)
            {
                result = node.Copy(workOrTransaction: Option<SqlWorkTransactionKeyword>.Empty, options: null, trackerTokenSource: ctx);
            }

            return true;
        }
    }
}
