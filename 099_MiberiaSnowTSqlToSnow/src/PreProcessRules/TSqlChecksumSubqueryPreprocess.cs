/*
 * Flags checksum calls whose arguments hold a subquery. On entering any subquery, each checksum
 * function active at that moment is added to the context's subquery-argument collection.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public sealed class TSqlChecksumSubqueryPreprocess : BaseSearchAstDelegate<SqlSubQuery, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlSubQuery node, TSqlPreProcessContext ctx)
        {
            // If no checksum function is active, nothing is recorded.
            foreach (SqlFunctionExpr checksumFunction in ctx.ActiveChecksumFunctions)
            {
                ctx.ChecksumFunctionsWithSubqueryArguments.Add(checksumFunction);
            }
        }
    }
}
