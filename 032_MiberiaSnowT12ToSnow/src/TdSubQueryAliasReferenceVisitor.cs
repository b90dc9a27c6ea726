using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class to visit the SqlSubQuery.
    /// </summary>
    [Export("VisitPotentialAliasReference", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSubQueryAliasReferenceVisitor : BaseSearchAstDelegate<SqlSubQuery, PotentialAliasReferenceContext>
    {
        /// <summary>
        /// Visit the node and sets true the decoration to skip the children. 
        /// This is because children are not eligible candidates, such are: (SELECT * FROM TABLE1) ALIAS
        /// </summary>
        /// <param name="node">The SqlSubQueryExpr.</param>
        /// <param name="ctx">The context.</param>
        protected override void Visit(SqlSubQuery node, PotentialAliasReferenceContext ctx)
        {
            // A subquery's own column names are in its scope, so none of its children are alias
            // candidates here.
            ctx.Visitor.SkipChildren(true);
        }
    }
}
