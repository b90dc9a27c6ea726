using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.RS.Sql.Ast;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Replacer in charge of removing the RSBackUpOption node if the value is "Yes"
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSBackUpYesReplacer : BaseRemoveNodeReplacer<RSBackUpOption, RSToSnowContext>
{
    protected override bool IsApplicable(RSBackUpOption node, RSToSnowContext context)
    {
        // BACKUP YES has no Snowflake equivalent, so the option is removed without a warning.
        return node.YesOrNo.Text.Equals("YES", StringComparison.OrdinalIgnoreCase);
    }
}
