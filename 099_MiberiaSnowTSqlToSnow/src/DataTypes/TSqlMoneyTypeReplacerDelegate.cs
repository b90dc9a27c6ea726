using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes
{
    /// <summary>
    /// The TSqlMoneyTypeReplacerDelegate class is an AST class for converting the types Money and Small Money
    /// to the number data type in Snowflake.
    /// </summary>
    [Export("TSql->Snow", typeof(ITypeReplaceDelegate))]
    public class TSqlMoneyTypeReplacerDelegate : TypeReplaceDelegate
    {
        /// <summary>
        /// Gets the types this delegate handles.
        /// </summary>
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                // Both MONEY and SMALLMONEY are handed to the same CreateType.
                yield return SqlType.MoneyType;
                yield return SqlType.SmallMoney;
            }
        }

        /// <summary>
        /// The size is ignored, so MONEY and SMALLMONEY both become the same unsized number type.
        /// </summary>
        protected override SqlDataType CreateType(IType type, SqlDataTypeSize? size, ToSnowContext ctx)
            => NumberDataTypeUtilities.GetNumberDataType();
    }
}
