/*
 * Handles Redshift distribution settings. DISTKEY and DISTSTYLE table options are commented out
 * with the unsupported distribution-key issue, while DISTKEY column attributes are removed
 * outright.
 */
namespace Miberia.Snow.RSToSnow;


using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.RS.Sql.Ast;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSDistkeyOptionReplacer : BaseCommentOutEwiReplacer<RSDistkeyOption, RSToSnowContext>
{
    protected override bool IsApplicable(RSDistkeyOption node, RSToSnowContext context)
    {
        // A DISTKEY option whose parent is a materialized view is not taken by this replacer.
        // Every other parent gets commented out.
        var parent = context.Parent;
        return parent is not SqlCreateMaterializedView;
    }

    protected override string[] EwiArguments(RSDistkeyOption node, RSToSnowContext ctx)
    {
        return ["DISTKEY"];
    }

    protected override IssueName IssueToApply(RSDistkeyOption node, RSToSnowContext ctx)
    {
        return IssueName.RSToSnowUnsupportedCreateTableDistKey;
    }
}

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSDistkeyColumnAttributeReplacer : BaseRemoveNodeReplacer<RSDistkeyColumnAttribute, RSToSnowContext>
{
}

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSDistStyleOptionReplacer : BaseCommentOutEwiReplacer<RSDistStyleOption, RSToSnowContext>
{
    protected override string[] EwiArguments(RSDistStyleOption node, RSToSnowContext ctx)
    {
        // The issue argument carries the style keyword, e.g. a keyword text of EVEN gives
        // "DISTSTYLE EVEN".
        return ["DISTSTYLE " + node.DistStyleOptionKeyword.Text];
    }

    protected override IssueName IssueToApply(RSDistStyleOption node, RSToSnowContext ctx)
    {
        // DISTSTYLE reports the same issue name as DISTKEY, told apart only by the argument.
        return IssueName.RSToSnowUnsupportedCreateTableDistKey;
    }
}
