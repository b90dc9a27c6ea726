/*
 * Maps the Sy long type to a simple data type by its alias: BINARY becomes the BINARY type, and
 * every other alias becomes BLOB.
 */
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyLongTypeReplacer : SingleReplaceAstDelegate<SqlLongType, SqlDataType, SyToSnowContext>
    {
        public override PriorityLevel SCPriority =>  PriorityLevel.High;

        protected override SqlDataType NewNode(SqlLongType node, SyToSnowContext ctx)
            => node.Alias.Text.Equals("BINARY", System.StringComparison.OrdinalIgnoreCase)
                ? Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Binary))
                : Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Blob));
    }
}
