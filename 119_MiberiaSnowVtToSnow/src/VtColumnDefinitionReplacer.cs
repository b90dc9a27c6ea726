/*
 * Translation rule that gives a VARCHAR type to column definitions that declare identity or
 * auto-increment behaviour but no data type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Vt.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.SnowFlake;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class VtColumnDefinitionReplacer : SingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, VtToSnowContext>
    {
        protected override bool IsApplicable(SqlColumnDefinition node, VtToSnowContext context)
        {
            // Both conditions must hold: for example, a column with a VtAutoIncrementSequence
            // option and a declared type is left as it is.
            return node.ColumnOptions.Any(option => option is VtAutoIncrementSequence || option is SqlIdentityColumnOption) && !node.ColumnType.HasValue;
        }

        protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, VtToSnowContext ctx)
        {
            // Copies the definition with VARCHAR as its column type; the other two arguments are
            // passed as null.
            return node.Copy(null, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)), null, ctx);
        }
    }
}
