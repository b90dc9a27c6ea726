/*
 * Passes each UPDATE statement, with the item instance, to TSqlLenFunctionReplacerHelper, which
 * marks whether the update reads a user table.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlLenOfUnresolvedUpdatePreprocess : BaseSearchAstDelegate<SqlUpdateStatement, TSqlPreProcessContext>
    {
        protected override void Visit(SqlUpdateStatement node, TSqlPreProcessContext ctx)
        {
            TSqlLenFunctionReplacerHelper.MarkUpdateReadsUserTable(node, ctx.ItemInstance);
        }
    }
}
