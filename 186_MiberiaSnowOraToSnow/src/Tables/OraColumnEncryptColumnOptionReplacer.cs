using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Oracle column-level <c>ENCRYPT [USING algorithm] [IV iv_value] [NO SALT]</c> clause.
/// Inside a column definition the structured AST node is preserved as-is.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraColumnEncryptColumnOptionReplacer : OraSingleReplaceAstDelegate<OraColumnEncrypt, OraColumnEncrypt, OraToSnowContext>
{
    /// <summary>
    /// Restricted to options inside a column definition; ENCRYPT anywhere else is left to other
    /// rules.
    /// </summary>
    protected override bool IsApplicable(OraColumnEncrypt node, OraToSnowContext context) => context.Parent is SqlColumnDefinition;
    /// <summary>
    /// Returning the same node keeps the clause unchanged while marking it as handled by this rule.
    /// </summary>
    protected override OraColumnEncrypt NewNode(OraColumnEncrypt node, OraToSnowContext ctx) => node;
}
