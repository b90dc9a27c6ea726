/*
 * Flags or rewrites Oracle call-shaped expressions whose callee resolves to a built-in package
 * custom type. The shared base replacer decides applicability from the expression returned by
 * GetCustomTypeUsage and builds its warning from GetCustomTypeUsageName. In Snow Script targets,
 * both overrides first test whether the callee is typed as a cookie table. If it is, the call is
 * taken unconditionally and replaced by a zero-based array access instead of a warning. Otherwise,
 * calls named by a single identifier are declined before the base check runs.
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
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    /// <summary>
    /// Exported under the "Ora-&gt;Snow" contract name as an IExtensibleAstDelegate for MEF
    /// composition.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraBuiltInCustomTypeUsageAsFunctionExprReplacer : OraBuiltInCustomTypeUsageReplacer<SqlFunctionExpr>
    {

        /// <summary>
        /// AllowDefault lets composition succeed with a null utils instance when no export exists;
        /// the value is only handed to the base.
        /// </summary>
        [ImportingConstructor]
        public OraBuiltInCustomTypeUsageAsFunctionExprReplacer([Import(AllowDefault = true)]IOraBuiltInPackageUtils builtInPackageUtils)
            : base(builtInPackageUtils)
        {
        }

        /// <summary>
        /// For a dotted call such as pkg.fn(x), the owner pkg is typed; for an undotted call, the
        /// name itself is typed.
        /// </summary>
        public override SqlExpr GetCustomTypeUsage(SqlFunctionExpr node)
        {
            if (node.Name is SqlMemberAccessExpr memberAccessExpr)
                return memberAccessExpr.Owner;

            return node.Name;
        }

        public override string GetCustomTypeUsageName(SqlFunctionExpr node)
        {
            return FunctionArgumentUtils.GetFunctionName(node);
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // In Snow Script targets, cookie_table-typed calls are always handled here,
            // while calls on a bare identifier are skipped.
            if (context.IsSnowScriptTarget())
            {
                // This runs before the bare-identifier test, so a cookie table named by a plain
                // variable, such as c(1), is still taken here.
                if (OraCookieTableUsageUtils.IsCookieTableTyped(node.Name, context))
                    return true;
                if (IsBareIdentifierIndexAccess(node))
                    return false;
            }
            return base.IsApplicable(node, context);
        }

        // In Snow Script targets, cookie_table[index] is rewritten to a zero-based array access.
        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            if (!ctx.IsSnowScriptTarget())
                return base.NewNode(node, ctx);

            // Name and arguments come from the replace state's original node when it is a call,
            // and from the current node otherwise.
            var originalFunctionExpr = ctx.OriginalNode as SqlFunctionExpr ?? node;
            // Only the first regular argument is used as the index; a cookie-table call with no
            // such argument falls through to the base warning.
            if (OraCookieTableUsageUtils.IsCookieTableTyped(originalFunctionExpr.Name, ctx)
                && originalFunctionExpr.ArgumentList.Arguments.OfType<SqlArgument>().FirstOrDefault() is { } cookieArgument)
            {
                return OraCookieTableUsageUtils.BuildZeroBasedArrayAccess(originalFunctionExpr.Name, cookieArgument.Expr);
            }

            return base.NewNode(node, ctx);
        }

        private static bool IsBareIdentifierIndexAccess(SqlFunctionExpr node)
        {
            return node.Name is SqlSingleNameExpr;
        }
    }
}
