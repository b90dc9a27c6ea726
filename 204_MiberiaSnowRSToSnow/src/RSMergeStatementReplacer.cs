using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Flags top-level MERGE statements. The MERGE is emitted unchanged; this replacer only
    /// decorates the same AST node with the EWI.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSMergeStatementReplacer : RSTopLevelQueryReplaceAstDelegate<SqlMergeStatement, SqlMergeStatement>
    {
        protected override bool ReplaceTopLevel(SqlMergeStatement node, RSToSnowContext ctx, out SqlMergeStatement result)
        {
            // The result is the input node itself, so the EWI decoration lands on the node that is
            // emitted.
            result = node;
            this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.RsMergeNotSupportedEwi);
            // Always reports a replacement, so every top-level MERGE reaching this replacer is
            // flagged.
            return true;
        }
    }
}
