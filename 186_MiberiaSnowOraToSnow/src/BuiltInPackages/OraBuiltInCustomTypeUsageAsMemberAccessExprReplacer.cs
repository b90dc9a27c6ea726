/*
 * Flags dotted expressions whose owner resolves to a built-in package custom type, sharing the
 * base replacer's type check and warning. A member access that is itself the callee of a call is
 * skipped, because the call-shaped replacer types the same owner through its own
 * GetCustomTypeUsage. In Snow Script targets, NewNode tries three outcomes in order. First, it
 * tries a size-method translation for dense collections. Next, it rewrites
 * cookie_table[index].member into a semi-structured access on the zero-based array element. Only
 * then does it fall back to the base warning.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraBuiltInCustomTypeUsageAsMemberAccessExprReplacer : OraBuiltInCustomTypeUsageReplacer<SqlMemberAccessExpr>
    {
        [ImportingConstructor]
        public OraBuiltInCustomTypeUsageAsMemberAccessExprReplacer([Import(AllowDefault = true)]IOraBuiltInPackageUtils builtInPackageUtils)
            : base(builtInPackageUtils)
        {
        }

        /// <summary>
        /// For a.b, the owner a is the expression whose type decides applicability.
        /// </summary>
        public override SqlExpr GetCustomTypeUsage(SqlMemberAccessExpr node)
        {
            return node.Owner;
        }

        public override string GetCustomTypeUsageName(SqlMemberAccessExpr node)
        {
            return node.GetOwnerName(NameFormat.Default);
        }

        protected override bool IsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
        {
            // The parent call handles this usage, since its GetCustomTypeUsage returns this same
            // owner.
            if (context.Parent is SqlFunctionExpr)
                return false;
            if (context.IsSnowScriptTarget())
            {
                // Snow Script: `cookie_table[index].member` is always handled here so the
                // replacer below can rewrite it.
                if (IsCookieTableAccess(node, context))
                    return true;
            }
            return base.IsApplicable(node, context);
        }

        protected override SqlExpr NewNode(SqlMemberAccessExpr node, OraToSnowContext ctx)
        {
            if (!ctx.IsSnowScriptTarget())
                return base.NewNode(node, ctx);

            var originalMember = ctx.OriginalNode as SqlMemberAccessExpr ?? node;
            // The size-method path runs before the cookie-table rewrite, so a size method name on
            // any collection goes through it first; if the helper fails, the remaining branches
            // are tried.
            if (OraCollectionSizeMethodUtils.IsCollectionSizeMethodName(originalMember.Member.GetName(NameFormat.Default))
                && OraCollectionSizeMethodUtils.TryTranslateDenseCollectionMethod(originalMember, ctx, EwiProcessor, true, out var sizeTranslation))
            {
                return sizeTranslation;
            }
            // `cookie_table[index].member` becomes a semi-structured access on the
            // zero-based array element.
            if (IsCookieTableAccess(node, ctx)
                && originalMember.Owner is SqlFunctionExpr functionExpr
                && functionExpr.ArgumentList.Arguments.OfType<SqlArgument>().FirstOrDefault() is { } argument)
            {
                var collectionAccess = OraCookieTableUsageUtils.BuildZeroBasedArrayAccess(functionExpr.Name, argument.Expr);
                // The member is taken from the original node rather than the current one.
                return Sf.SemiStructuredAccessExpression(collectionAccess, originalMember.Member);
            }
            return base.NewNode(node, ctx);
        }

        private static bool IsCookieTableAccess(SqlMemberAccessExpr node, OraToSnowContext ctx)
        {
            // Uses the replace state's original node when it is a member access, and the
            // owner call's name when the owner is a call.
            var originalMember = ctx.OriginalNode as SqlMemberAccessExpr ?? node;
            // For c(i).field, the call name c is typed instead of the call, so the index plays no
            // part in the check; a plain owner is typed as it is.
            return OraCookieTableUsageUtils.IsCookieTableTyped(
                originalMember.Owner is SqlFunctionExpr originalOwner
                    ? originalOwner.Name
                    : originalMember.Owner,
                ctx);
        }
    }
}
