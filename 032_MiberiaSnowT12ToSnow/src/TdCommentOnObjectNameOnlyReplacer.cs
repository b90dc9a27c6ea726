/*
 * Turns a T12 COMMENT ON that names only an object into a Snowflake object-name comment target.
 * The object keyword is chosen by asking the symbol resolver what kind of object the name denotes.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Transform T12 <see cref="TdCommentOnObjectNameOnly"/> to Snowflake 
    /// <see cref="SqlCommentObjectName"/> node.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdCommentOnObjectNameOnlyReplacer : TdSingleReplaceAstDelegate<TdCommentOnObjectNameOnly, ISqlCommentType, T12ToSnowReplacerContext>
    {
        /// <inheritdoc/>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <inheritdoc/>
        protected override ISqlCommentType NewNode(TdCommentOnObjectNameOnly node, T12ToSnowReplacerContext ctx)
        {
            // Only the unqualified name is used for lookup, while the original qualified name node
            // is kept in the output.
            var objectName = node.ObjectName.GetName(NameFormat.NameOnly);
            var kind = GetKind(objectName, ctx);
            return Sql.ObjectName(kind, node.ObjectName);
        }

        /// <summary>
        /// Checks run in a fixed order (table, procedure, view, column), and the first match wins,
        /// so a name known as both a table and a view becomes TABLE.
        /// </summary>
        private ObjectNameKeyword GetKind(string name, T12ToSnowReplacerContext ctx)
        {
            if (ctx.SymbolResolver.IsTable(name))
            {
                return ObjectNameKeyword.Table;
            }

            if (ctx.SymbolResolver.IsProcedure(name))
            {
                return ObjectNameKeyword.Procedure;
            }

            if (ctx.SymbolResolver.IsView(name))
            {
                return ObjectNameKeyword.View;
            }

            if (ctx.SymbolResolver.IsColumn(name))
            {
                return ObjectNameKeyword.Column;
            }

            // A name the resolver does not recognize falls back to TABLE.
            return ObjectNameKeyword.Table;
        }
    }
}
