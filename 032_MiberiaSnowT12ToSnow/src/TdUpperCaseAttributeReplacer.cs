/*
 * Comments out an UPPERCASE attribute on a column definition through the base comment-out
 * replacer. It tags the attribute with the InputTransformOnUpperCaseColumns issue.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using SqlColumnDefinition = Miberia.AnsiSql.AST.SqlColumnDefinition;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdUpperCaseAttributeReplacer : BaseCommentOutEwiReplacer<TdUpperCaseAttribute, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Outside a column definition the attribute is not handled by this replacer.
    /// </summary>
    protected override bool IsApplicable(TdUpperCaseAttribute node, T12ToSnowReplacerContext context)
        => context.Parent is SqlColumnDefinition;

    /// <summary>
    /// The issue is fixed and depends on neither the node nor the column type.
    /// </summary>
    protected override IssueName IssueToApply(TdUpperCaseAttribute node, T12ToSnowReplacerContext ctx)
        => IssueName.InputTransformOnUpperCaseColumns;
}
