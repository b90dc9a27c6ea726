/*
 * Adds an unsupported-function EWI to the right of every HASHBYTES call in the TSql and Sy
 * pipelines and returns the call itself unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUnsupportedHashBytesFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.SemanticTransform;

    /// <summary>
    /// Restricts this delegate to function calls selected by the HASHBYTES key.
    /// </summary>
    protected override object SelectionKey => "HASHBYTES";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedFunctionOccurrence,
            CommentPos.Right, "HASHBYTES");

        return node;
    }
}
