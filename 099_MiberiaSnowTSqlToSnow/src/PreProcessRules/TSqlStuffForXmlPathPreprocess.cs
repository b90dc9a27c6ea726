using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Publishes the STUFF-FOR-XML PATH('') idiom's two markings for the specialization plugin:
    /// - On the outer STUFF SqlFunctionExpr: TSqlDecorations.CollapseStuffOverForXmlPath.
    /// - On the body TSqlSelectBody: TSqlDecorations.HoistForXmlListaggSeparator.
    ///
    /// The body qualifies when its FOR XML clause uses the PATH('') output mode without a ROOT
    /// element and its column splits into a separator and a value.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlStuffForXmlPathPreprocess : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
    {
        /// <summary>
        /// The FOR XML PATH argument is compared as written, quotes included, so only an empty
        /// quoted path qualifies.
        /// </summary>
        private const string EmptyPath = "''";

        protected override void AfterChildren(SqlFunctionExpr node, TSqlPreProcessContext ctx)
        {
            if (!"STUFF".Equals(node.GetNodeName(), StringComparison.OrdinalIgnoreCase))
                return;
            // Both markings are set only when every check below passes; a partial match leaves the
            // STUFF call and its body untouched.
            if (!TSqlForXmlStringAggMatcher.TryMatchStuffIdiom(node, out TSqlSelectBody body))
                return;
            if (!EmptyPath.Equals(TSqlDecorations.GetElementForXMLClause(body, ctx.ItemInstance), StringComparison.Ordinal))
                return;
            if (!string.IsNullOrEmpty(TSqlDecorations.GetElementForXMLWithRootClause(body, ctx.ItemInstance)))
                return;
            // The separator and value are not kept here; only the split's success gates the
            // markings.
            if (!TSqlForXmlStringAggMatcher.TrySplitSeparatedColumn(body, out _, out _))
                return;

            TSqlDecorations.SetCollapseStuffOverForXmlPath(node, ctx.ItemInstance);
            TSqlDecorations.SetHoistForXmlListaggSeparator(body, ctx.ItemInstance);
        }
    }
}
