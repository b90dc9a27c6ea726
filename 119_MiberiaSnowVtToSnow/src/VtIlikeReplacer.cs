/*
 * Rewrites the pattern and escape clause of ILIKE expressions with the same helper the LIKE
 * replacers use.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.VtToSnow.Utils;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtILikeReplacer : SingleReplaceAstDelegate<SqlILikeExpression, SqlILikeExpression, VtToSnowContext>
{
    protected override SqlILikeExpression NewNode(SqlILikeExpression node, VtToSnowContext ctx)
    {
        var (processedPattern, updatedEscapeSpecifier) =
            VtLikeUtils.ProcessLikeRightAndEscape(node.Right, node.EscapeSpecifier.Value);

        // A copy of the node is returned with only the processed pattern and the escape specifier
        // the helper returned swapped in; ctx is passed as the tracker token source.
        return node.Copy(escapeSpecifier: new Option<SqlEscapeSpecifier>(updatedEscapeSpecifier),
            right: processedPattern, trackerTokenSource: ctx);
    }
}
