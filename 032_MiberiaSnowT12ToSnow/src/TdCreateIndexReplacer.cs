/*
 * Exports a T12->SqlSnow replacer for TdCreateIndex nodes that gives its base class a fixed
 * priority and issue.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// T12->SnowFlake replacer for TdCreateIndex
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCreateIndexReplacer : BaseCommentOutEwiReplacer<TdCreateIndex, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.HigherPlus;

    /// <summary>
    /// Neither node nor context affects the result; every index gets the same issue.
    /// </summary>
    protected override IssueName IssueToApply(TdCreateIndex node, T12ToSnowReplacerContext ctx)
        => IssueName.CreateIndexReplacerEwi;
}
