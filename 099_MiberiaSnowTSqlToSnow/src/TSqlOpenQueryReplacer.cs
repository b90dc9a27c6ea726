/*
 * Comments out, with the OPENQUERY not-supported EWI, each OPENQUERY call that the
 * unwrappable-OPENQUERY decoration does not mark; the base replacer does the commenting out.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// T-SQL OPENQUERY table-valued function that can't be unwrapped: it is commented out
/// with the OPENQUERY not-supported EWI.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlOpenQueryReplacer
    : BaseCommentOutEwiReplacer<SqlTableValuedFunctionCall, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    /// <summary>
    /// This is the negation of TSqlOpenQueryUnwrapReplacer's decoration test, so for a given
    /// decoration state an OPENQUERY call matches exactly one of the two replacers.
    /// </summary>
    protected override bool IsApplicable(SqlTableValuedFunctionCall node, TSqlToSnowContext context)
        => TSqlOpenQueryUnwrapUtils.IsOpenQueryCall(node)
           && !TSqlDecorations.IsUnwrappableOpenQuery(node, context.ItemInstance);

    /// <summary>
    /// The same issue applies whatever the call's arguments.
    /// </summary>
    protected override IssueName IssueToApply(SqlTableValuedFunctionCall node, TSqlToSnowContext ctx)
        => IssueName.TSqlOpenQueryNotSupported;
}
