using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class to visit the SqlQualifiedNameExpr.
    /// </summary>
    [Export("VisitPotentialAliasReference", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdQualifiedAccessAliasReferenceVisitor : BaseSearchAstDelegate<SqlQualifiedNameExpr, PotentialAliasReferenceContext>
    {
        /// <summary>
        /// Visit the node and sets true the decoration to skip the children.
        /// This is because children are not eligible candidates, such are: alias.columnName and db.tableName
        /// </summary>
        /// <param name="node">The SqlQualifiedNameExpr.</param>
        /// <param name="ctx">The context.</param>
        protected override void Visit(SqlQualifiedNameExpr node, PotentialAliasReferenceContext ctx)
        {
            // Neither part of a qualified name (alias.column, db.table) can be an alias reference,
            // so its children are not visited.
            ctx.Visitor.SkipChildren(true);
        }
    }
}
