/*
 * Swaps any user-defined type reference whose name, as written, is recognised as a PL/JSON type
 * for a VARIANT type. Recognition is left to OraPljsonApiUtils. NewNode builds a fresh VARIANT
 * without reading anything from the original node, so type arguments or sizes on it are not kept.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.BuiltInPackages;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    /// <summary>
    /// Replaces Oracle PL/JSON data types with the VARIANT data type.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPljsonDataTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
    {
        /// <summary>
        /// Shared SqlEmit instance used by NewNode to build the replacement node.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        public override PriorityLevel SCPriority => PriorityLevel.Level10;

        protected override bool IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
        {
            return OraPljsonApiUtils.IsPljsonTypeName(node.TypeName.GetName(NameFormat.Original));
        }

        protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx)
        {
            return Sql.VariantType();
        }
    }
}
