/*
 * Removes the qualifier from dotted names that appear inside a column name list of a CREATE VIEW.
 * The replacement keeps only the right part of the dotted name, and names outside that context are
 * left unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdViewDotNameReplacer : TdSingleReplaceAstDelegate<SqlName, SqlName, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// All three conditions must hold: a column-name-list ancestor, a create-view ancestor, and
        /// a dotted node. The ancestors are read from the context's parent chain.
        /// </summary>
        protected override bool IsApplicable(SqlName node, T12ToSnowReplacerContext context) =>
            HasColumnNameListParent(context) && 
            HasViewParent(context) &&
            node is SqlDotName;
        protected override SqlName NewNode(SqlName node, T12ToSnowReplacerContext ctx)
        {
            var dotName = node as SqlDotName;
            // The as-cast cannot yield null here, since IsApplicable already required a
            // SqlDotName. For example, v.col becomes col.
            return dotName.Right;
        }

        private bool HasColumnNameListParent(T12ToSnowReplacerContext context) => context.GetParents().HasOfType<SqlColumnNameList>(context);

        private bool HasViewParent(T12ToSnowReplacerContext context) => context.GetParents().HasOfType<SqlCreateView>(context);
    }
}
