/*
 * Rewrites the pattern and escape clause of LIKE expressions with the same helper the ILIKE and
 * predicate replacers use.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.VtToSnow.Utils;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtLikeReplacer : SingleReplaceAstDelegate<SqlLikeExpression, SqlLikeExpression, VtToSnowContext>
{
    protected override SqlLikeExpression NewNode(SqlLikeExpression node, VtToSnowContext ctx)
    {
        var (processedPattern, updatedEscapeSpecifier) =
            VtLikeUtils.ProcessLikeRightAndEscape(node.Right, node.EscapeSpecifier.Value);

        // A copy of the node is returned with only the processed pattern and the escape specifier
        // the helper returned swapped in; ctx is passed as the tracker token source.
        return node.Copy(escapeSpecifier: new Option<SqlEscapeSpecifier>(updatedEscapeSpecifier),
            right: processedPattern, trackerTokenSource: ctx);
    }    
}
