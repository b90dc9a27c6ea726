/*
 * Gives each SELECT its own scope for checksum function calls: an empty list is pushed on entry,
 * and in Visit the collected list is analyzed against the select.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public sealed class TSqlChecksumSelectPreprocess : BaseSearchAstDelegate<SqlSelect, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlSelect node, TSqlPreProcessContext ctx)
        {
            ctx.ChecksumFunctionScopes.Push(new List<SqlFunctionExpr>());
        }

        protected override void Visit(SqlSelect node, TSqlPreProcessContext ctx)
        {
            // This pops the list pushed on entry, so the entry and Visit calls must pair
            // one-to-one for each select, or the scope stack falls out of step.
            List<SqlFunctionExpr> checksumFunctions = ctx.ChecksumFunctionScopes.Pop();

            TSqlChecksumFunctionAnalyzer.Analyze(node, checksumFunctions, ctx);
        }
    }
}
