using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Custom replacer for Oracle UID function
/// Specific behavior: that function  is not supported at all.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraNotSupportedUidFunctionReplacer : OraSingleReplaceAstDelegate<OraUidFunction, OraUidFunction, OraToSnowContext>
{
    protected override OraUidFunction NewNode(OraUidFunction node, OraToSnowContext ctx)
    {
        // The node is kept as is; only a warning is attached, since the function has no
        // conversion.
        OraUidFunction replacement = node;
        // The warning is placed after the node and names the function in upper case whatever case
        // the source used.
        this.EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.Ora213, CommentPos.After, node.Uid.Text.ToUpperInvariant());

        return replacement;
    }
}
