using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Mirrors the Transact-SQL parenthesized empty grouping element "grouping_set ::= ( )".
    /// Preserves its AST shape inside a GROUPING SETS element list.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlEmptyGroupingSetReplacer : TSqlSingleReplaceAstDelegate<SqlEmptyGroupingSet, SqlEmptyGroupingSet, TSqlToSnowContext>
    {
        /// <summary>
        /// An empty set outside a GROUPING SETS ancestor is not matched. Only the parenthesized
        /// element inside the list is copied as it stands.
        /// </summary>
        protected override bool IsApplicable(SqlEmptyGroupingSet node, TSqlToSnowContext context)
            => AncestorSearchExtensions.HasOfType<SqlGroupingSets>(context.GetParents(), context);

        protected override SqlEmptyGroupingSet NewNode(SqlEmptyGroupingSet node, TSqlToSnowContext context)
            => node.Copy(context);
    }
}
