/*
 * Marks each DROP SYNONYM node during pre-processing. It uses the same CreateSynonymStatementIssue
 * code that CREATE SYNONYM gets, recorded against the context's current item instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDropSynonymPreprocess : BaseSearchAstDelegate<SqlDropSynonym, TSqlPreProcessContext>
{
    protected override void Visit(SqlDropSynonym node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(
            node,
            ctx.ItemInstance,
            IssueName.CreateSynonymStatementIssue);
    }
}
