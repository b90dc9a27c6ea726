/*
 * Marks each CREATE SYNONYM node during pre-processing with the CreateSynonymStatementIssue code.
 * The issue is attached through SetIssueCodeForComment and recorded against the context's current
 * item instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCreateSynonymPreprocess : BaseSearchAstDelegate<SqlCreateSynonym, TSqlPreProcessContext>
{
    protected override void Visit(SqlCreateSynonym node, TSqlPreProcessContext ctx)
    {
        Decorations.SetIssueCodeForComment(
            node,
            ctx.ItemInstance,
            IssueName.CreateSynonymStatementIssue);
    }
}
