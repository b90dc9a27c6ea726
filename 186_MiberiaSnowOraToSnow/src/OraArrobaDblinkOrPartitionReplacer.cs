using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Responsible for replacing of <see cref="OraArrobaDblinkOrPartition"/> nodes
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraArrobaDblinkOrPartitionReplacer : BaseCommentOutEwiReplacer<OraArrobaDblinkOrPartition, OraToSnowContext>
{
    /// <inheritdoc />
    protected override bool IsApplicable(OraArrobaDblinkOrPartition node, OraToSnowContext context) => context.Parent is OraUpdateTargetName;

    /// <inheritdoc />
    protected override IssueName IssueToApply(OraArrobaDblinkOrPartition node, OraToSnowContext ctx) => IssueName.CommentedDblinkOrPartitionInUpdateStatement;

    /// <inheritdoc />
    protected override string[] EwiArguments(OraArrobaDblinkOrPartition node, OraToSnowContext ctx) => [node.GetFriendlyName()];
}
