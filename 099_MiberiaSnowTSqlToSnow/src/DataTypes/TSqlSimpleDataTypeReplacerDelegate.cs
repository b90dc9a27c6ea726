using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.DataTypes
{
    [Export("TSql->Snow", typeof(ITypeReplaceDelegate))]
    public class TSqlSimpleDataTypeReplacerDelegate : TypeReplaceDelegate
    {
        private const int RowVersionLength = 8;
        private const int DefaultNumericPrecision = 18;
        private const int DefaultNumericScale = 38;

        /// <summary>
        /// NUMERIC with no size becomes NUMERIC(38, 18); the first literal is 38 and the second is
        /// 18. Every other type keeps the base sizing.
        /// </summary>
        protected override SqlDataTypeSize? CreateTypeSize(IType type, ToSnowContext context) => type.Value switch
        {
            SqlType.RowVersion or SqlType.Timestamp
                // ROWVERSION and TIMESTAMP become BINARY(8).
                => Sql.DataTypeSize(Sql.LiteralPrecision(RowVersionLength)),
            SqlType.Numeric when type.GetSize() is null
                => Sql.DataTypeSize(Sql.LiteralPrecision(DefaultNumericScale), true, Sql.LiteralPrecision(DefaultNumericPrecision)),
            _ => base.CreateTypeSize(type, context),
        };

        /// <summary>
        /// These are the target aliases for the replaced types. ROWVERSION and TIMESTAMP map to
        /// BINARY, which pairs with the length 8 set above. VARBINARY stays VARBINARY (the shared varying-type
        /// delegate of 187 would make it the character type VARCHAR VARYING).
        /// </summary>
        protected override IDictionary<SqlType, SqlTypeAlias> Mappings { get; } =
            ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
            .Add(SqlType.Image, SqlTypeAlias.Varbinary)
            .Add(SqlType.NText, SqlTypeAlias.Text)
            .Add(SqlType.RowVersion, SqlTypeAlias.Binary)
            .Add(SqlType.Text, SqlTypeAlias.Text)
            .Add(SqlType.UNIQUEIDENTIFIER, SqlTypeAlias.Varchar)
            .Add(SqlType.Numeric, SqlTypeAlias.Numeric)
            .Add(SqlType.Timestamp, SqlTypeAlias.Binary)
            .Add(SqlType.Varbinary, SqlTypeAlias.Varbinary);
    }
}
