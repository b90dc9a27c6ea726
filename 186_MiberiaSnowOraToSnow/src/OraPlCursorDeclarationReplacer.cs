/*
 * Removes cursor declarations found among declaration items, but only outside a package, meaning
 * CurrentPackageName is null or empty, and leaves every other declaration item alone.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.Snow.Common.Replacers.Renaming;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlCursorDeclarationReplacer : BaseRemoveNodeReplacer<SqlDeclarationItemWithSemiColon, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        {
            return node.Item is OraPlCursorDeclaration && string.IsNullOrEmpty(context.CurrentPackageName);
        }
    }
}
