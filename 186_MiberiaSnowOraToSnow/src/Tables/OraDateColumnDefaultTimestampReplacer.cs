/*
 * Replaces a DATE node with a TIMESTAMP node. This happens only when the default value of the
 * enclosing column definition resolves to type Date.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Tables
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDateColumnDefaultTimestampReplacer : OraSingleReplaceAstDelegate<SqlDate, SqlTimestamp, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlDate node, OraToSnowContext context)
        {
            var expNode = OraToSnowTableUtils.GetParentColumnDefinitionDefaultValue(context);

            // Symbols are looked up through the context's resolver, which is assumed to be
            // non-null, with a null second argument.
            return OraTypeSolver.Instance.GetType(
                expNode,
                (key) => context.SymbolResolver!.GetSymbol(key, null!)) == SqlType.Date;
        }

        protected override SqlTimestamp NewNode(SqlDate node, OraToSnowContext ctx)
        {
            return Sql.Timestamp();
        }
    }
}
