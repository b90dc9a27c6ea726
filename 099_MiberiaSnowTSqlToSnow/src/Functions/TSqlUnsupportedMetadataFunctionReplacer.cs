using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Base for metadata functions that cannot be translated. Returns the node unchanged with an EWI decoration naming the function.
/// Subclasses own only the function-specific selection.
/// </summary>
public abstract class TSqlUnsupportedMetadataFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// The bracketed original name is used, so the warning shows the function as it was written.
    /// </summary>
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedFunctionOccurrence, CommentPos.Right,
            node.GetFunctionName(NameFormat.OriginalWithBrackets));
        return node;
    }
}
