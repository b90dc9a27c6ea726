using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Comment out SQL node with an EWI defined by the node type name for dot commands without name.
/// </summary>
public abstract class TdsToSSBaseNamelessDotCommandTransformer<TDelegator>
    : TdBaseCommentOutEwiTransformer<TDelegator>
    where TDelegator : class, Zenletia.Common.AST.IAst, Zenletia.Common.AST.ICompound
{
    /// <summary>
    /// Every subclass reports the same uncategorized dot-command issue; only the EWI argument
    /// varies.
    /// </summary>
    protected override IssueName IssueToApply => IssueName.T12ToSn_BteqDotCommandUncategorized;

    /// <summary>
    /// Override method to get the EWI arguments.
    /// </summary>
    protected override string[] GetEwiArguments(TDelegator node)
        => [ Snow.Common.NamingUtils.GetNodeTypeName(node).ToUpper() ];
}
