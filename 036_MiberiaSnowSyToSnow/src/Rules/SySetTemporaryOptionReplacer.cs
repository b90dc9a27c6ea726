/*
 * Hands Sy SET TEMPORARY OPTION statements to BaseCommentOutEwiReplacer, supplying the
 * SetTemporaryOption issue and, as its sole argument, the option name.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SySetTemporaryOptionReplacer :
        BaseCommentOutEwiReplacer<SySetTemporaryOptionStatement, SyToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lower;

        protected override IssueName IssueToApply(SySetTemporaryOptionStatement node, SyToSnowContext ctx)
            => IssueName.SetTemporaryOption;

        protected override string[] EwiArguments(SySetTemporaryOptionStatement node, SyToSnowContext ctx)
            => new[] { node.OptionName.GetName(NameFormat.Normalized) };

    }
}
