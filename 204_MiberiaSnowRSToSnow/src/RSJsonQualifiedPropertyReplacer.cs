/*
 * Rewrites a dotted name whose leading parts resolve to a SUPER column into semi-structured
 * attribute access on that column. The number of column-forming parts comes from
 * RSPartiqlPathUtils. The context's original node is preferred over the current one when it is a
 * qualified name.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class RSJsonQualifiedPropertyReplacer : SingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExpr, RSToSnowContext>
    {
        protected override bool IsApplicable(SqlQualifiedNameExpr node, RSToSnowContext context)
        {
            SqlQualifiedNameExpr originalName = GetSourceNode(node, context);
            int superCount = RSPartiqlPathUtils.GetSuperColumnNameCount(originalName, context);
            // Applies only when at least one name follows the column, so there is an attribute to
            // access.
            return superCount > 0 && superCount < originalName.Names.Count();
        }

        protected override SqlExpr NewNode(SqlQualifiedNameExpr node, RSToSnowContext ctx)
        {
            SqlQualifiedNameExpr originalName = GetSourceNode(node, ctx);
            int superCount = RSPartiqlPathUtils.GetSuperColumnNameCount(originalName, ctx);
            var names = originalName.Names.ToList();
            SqlExpr result = Sql.SingleNameExpr((SqlIdent)names[0]);

            if (superCount == 2)
            {
                result = Sql.QualifiedNameExpr(Sql.SingleNameExpr((SqlIdent)names[0]), Sql.SingleNameExpr((SqlIdent)names[1]));
            }

            // For a.b.c with a count of two, a.b stays the column and c becomes an attribute key
            // applied to it.
            foreach (string name in names.Skip(superCount))
            {
                result = Sf.SemiStructuredAccessExpression(result, Sql.SimpleName((SqlIdent)RSPartiqlPathUtils.GetAttributeKey(name)));
            }

            return result;
        }

        private static SqlQualifiedNameExpr GetSourceNode(SqlQualifiedNameExpr node, RSToSnowContext context)
        {
            return context.OriginalNode as SqlQualifiedNameExpr ?? node;
        }
    }
}
