/*
 * Removes a SqlRevokeOperationOption node through BaseRemoveNodeReplacer, but only when its direct
 * parent is a SqlTruncateTableStatement; in any other parent this replacer does not apply.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[System.ComponentModel.Composition.Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class SqlRevokeOperationOptionReplacer : BaseRemoveNodeReplacer<SqlRevokeOperationOption, OraToSnowContext>
{
    protected override bool IsApplicable(SqlRevokeOperationOption node, OraToSnowContext ctx)
    {
        return ctx.Parent is SqlTruncateTableStatement;
    }
}
