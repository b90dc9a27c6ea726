/*
 * Turns a user-defined type whose human-readable name IsJsonObjectTypeName recognises into a
 * Snowflake VARIANT. Nothing from the source type is carried over.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.BuiltInPackages;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraJsonObjectTypeDataTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override bool IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
        {
            // The check works on the printed type name in its default human-readable format, not
            // on a symbol lookup.
            return OraJsonObjectTypeApiUtils.IsJsonObjectTypeName(node.TypeName.GetName(NameFormat.DefaultHumanReadable));
        }

        protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx)
        {
            return Sql.VariantType();
        }
    }
}
