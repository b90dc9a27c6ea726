/*
 * Records every table factor, with its parent chain and the current item, in
 * TSqlXmlNodesAliasScope, whose DeclaresColumn check is what the `.value` read rule queries.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlXmlNodesAliasScopePreprocess
    : BaseSearchAstDelegate<SqlTableFactor, TSqlPreProcessContext>
{
    protected override void Visit(SqlTableFactor node, TSqlPreProcessContext ctx)
    {
        TSqlXmlNodesAliasScope.RecordFactor(node, ctx.GetParents(), ctx.ItemInstance);
    }
}
