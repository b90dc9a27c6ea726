/*
 * Comments out a BACKUP NO table option and attaches a DdlToProcedureNotConverted issue. The match
 * ignores case, so "no" also matches.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.RS.Sql.Ast;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Replacer in charge of replacing the RSBackUpOption for "No" to an EWI
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSBackUpNoReplacer : BaseCommentOutEwiReplacer<RSBackUpOption, RSToSnowContext>
{
    protected override bool IsApplicable(RSBackUpOption node, RSToSnowContext context)
    {
        return node.YesOrNo.Text.Equals("NO", StringComparison.OrdinalIgnoreCase);
    }

    protected override string[] EwiArguments(RSBackUpOption node, RSToSnowContext ctx)
    {
        // The original text is kept, so "backup no" in the source is reported as "BACKUP no".
        return new[] { "BACKUP " + node.YesOrNo.Text };
    }

    protected override IssueName IssueToApply(RSBackUpOption node, RSToSnowContext ctx)
    {
        return IssueName.DdlToProcedureNotConverted;
    }
}
