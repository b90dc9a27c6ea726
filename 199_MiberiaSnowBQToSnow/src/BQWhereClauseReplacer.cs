/*
 * Flags WHERE clauses decorated as referencing a struct with the UnreferencedWhereClauseStruct
 * EWI. The same clause instance is returned, not a rewritten one.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQWhereClauseReplacer : SingleReplaceAstDelegate<SqlWhereClause, SqlWhereClause, BQToSnowContext>
{
    protected override bool IsApplicable(SqlWhereClause node, BQToSnowContext context)
    {
        return Decorations.GetDecorationWhereClauseReferencesStruct(node, context.ItemInstance);
    }

    protected override SqlWhereClause NewNode(SqlWhereClause node, BQToSnowContext ctx)
    {
        SqlWhereClause result = node;
        // The context's original node is passed along with the clause that receives the EWI.
        ctx.EwiProcessor.AddEwiDecoration(result, ctx.OriginalNode, ctx, Miberia.Snow.Issues.IssueName.UnreferencedWhereClauseStruct);
        return result;
    }
}
