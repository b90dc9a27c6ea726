/*
 * Rewrites a parameterless Oracle collection DELETE into an assignment of a new empty constructor
 * to the collection variable. Applicability checks the keyword case-insensitively, requires that
 * there is no argument list, and requires the target name to resolve to a collection. NewNode then
 * picks the constructor from whether the collection is dense.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Transforms Oracle <c>x.DELETE</c> (no parens) into Snow <c>x = ARRAY_CONSTRUCT()</c>
    /// for dense collections, or <c>x = OBJECT_CONSTRUCT()</c> otherwise.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCollectionDeleteReplacer
        : OraToSSSingleReplaceAstDelegate<OraPlCollectionMethodOptionalParam, SqlStat, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool CustomIsApplicable(OraPlCollectionMethodOptionalParam node, OraToSnowContext context)
        {
            // Calls with an argument list, such as x.DELETE(n), do not match and are left
            // unchanged by this delegate.
            if (string.Equals(node.Keyword.Text, "DELETE", System.StringComparison.OrdinalIgnoreCase)
                && node.ArgumentList.HasValue == false)
            {
                return OraCollectionHelper.IsCollection(context.SymbolResolver,
                    OraCollectionHelper.GetCollectionMethodTargetName(node));
            }

            return false;
        }

        protected override SqlStat NewNode(OraPlCollectionMethodOptionalParam node, OraToSnowContext ctx)
        {
            string targetVarName = OraCollectionHelper.GetCollectionMethodTargetName(node);

            // For example, a dense collection emps turns emps.DELETE into emps =
            // ARRAY_CONSTRUCT(). Any other collection gets emps = OBJECT_CONSTRUCT().
            string constructorName = OraCollectionHelper.IsDenseCollection(
                    ctx.SymbolResolver, targetVarName) ? 
                "ARRAY_CONSTRUCT" : "OBJECT_CONSTRUCT";

            // This is a zero-argument call, so the variable is reset to an empty array or object
            // rather than having its elements removed in place.
            var getExpr = Sql.FunctionExpr(
                Sql.SingleNameExpr(constructorName));

            return Sf.AssignStat(
                Sql.SimpleName(targetVarName),
                getExpr);
        }
    }
}
