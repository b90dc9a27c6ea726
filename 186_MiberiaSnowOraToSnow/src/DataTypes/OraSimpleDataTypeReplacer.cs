/*
 * Maps character, bit, text, row-id, floating and varchar types to Snowflake aliases through the
 * Mappings table read by the TypeReplaceDelegate base class. It overrides only size creation, and
 * only for ROWID and UROWID; every other type takes the base class size. Both row-id sizes depend
 * on the imported OraConversionService. A ROWID always gets a fixed size, 18 normally or 36 when
 * row-id conversion is enabled. A UROWID keeps its base size, except that it is widened to 36
 * under conversion and given 4000 when no base size exists.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    /// <summary>
    /// Provides a class <see cref="OraSimpleDataTypeReplacer"/> that process
    /// simple data types in the abstract syntax tree by adjusting its size and name
    /// if it corresponds.
    /// </summary>
    [Export("Ora->Snow", typeof(ITypeReplaceDelegate))]
    public class OraSimpleDataTypeReplacer: TypeReplaceDelegate
    {
        private const int RowIdSize = 18;
        private const int LogicalRowIdSize = 36;
        /// <summary>
        /// Fallback size for a UROWID, used only when the base class yields no size for it.
        /// </summary>
        private const int URowIdDefaultSize = 4000;
        /// <summary>
        /// Supplied through the importing constructor; its EnableRowIdConversion flag is read each
        /// time a row-id size is computed.
        /// </summary>
        private readonly OraConversionService conversionService;

        /// <summary>
        /// A collection of mapping between source system data type to snowflake types.
        /// </summary>
        protected override IDictionary<SqlType, SqlTypeAlias> Mappings { get; } =
          ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
            .Add(SqlType.NChar, SqlTypeAlias.Varchar)
            .Add(SqlType.Char, SqlTypeAlias.Varchar)
            .Add(SqlType.Bit, SqlTypeAlias.Boolean)
            .Add(SqlType.Text, SqlTypeAlias.Varchar)
            .Add(SqlType.RowId, SqlTypeAlias.Varchar)
            .Add((SqlType)Miberia.Ora.Sql.Ast.OraType.URowId, SqlTypeAlias.Varchar)
            .Add(SqlType.Float, SqlTypeAlias.Float)
            .Add(SqlType.Double, SqlTypeAlias.Float)
            .Add(SqlType.Varchar, SqlTypeAlias.Varchar)
            .Add((SqlType)Miberia.Ora.Sql.Ast.OraType.Varchar2, SqlTypeAlias.Varchar)
            .Add((SqlType)Miberia.Ora.Sql.Ast.OraType.NVarchar2, SqlTypeAlias.Varchar)
            .Add(SqlType.NVarchar, SqlTypeAlias.Varchar);

        [ImportingConstructor]
        public OraSimpleDataTypeReplacer(OraConversionService conversionService)
        {
            this.conversionService = conversionService;
        }

        /// <summary>
        /// Any size declared on a ROWID is ignored and replaced by GetRowIdSize; a UROWID goes
        /// through CreateURowIdSize.
        /// </summary>
        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            return type.Value switch
            {
                (SqlType)Miberia.Ora.Sql.Ast.OraType.URowId => CreateURowIdSize(type, context),
                SqlType.RowId => Sql.DataTypeSize(Sql.LiteralPrecision(GetRowIdSize())),
                _ => base.CreateTypeSize(type, context)
            };
        }

        private int GetRowIdSize()
        {
            return conversionService.EnableRowIdConversion
                ? LogicalRowIdSize
                : RowIdSize;
        }

        /// <summary>
        /// Worked cases with conversion enabled: UROWID(20) has precision 20, which is below 36, so
        /// it becomes 36. UROWID(100) keeps whatever the base class produces. A UROWID with no
        /// precision also uses the base size, or 4000 if that is null. With conversion disabled,
        /// only the base-size-or-4000 rule applies.
        /// </summary>
        private SqlDataTypeSize CreateURowIdSize(IType type, ToSnowContext context)
        {
            var typeSize = type.GetSize();
            // The property pattern is false for a null size, so a UROWID with no size skips
            // widening without a null dereference.
            if (conversionService.EnableRowIdConversion
                && typeSize is { HasPrecision: true }
                && typeSize.Precision < LogicalRowIdSize)
            {
                return Sql.DataTypeSize(Sql.LiteralPrecision(LogicalRowIdSize));
            }

            return base.CreateTypeSize(type, context)
                ?? Sql.DataTypeSize(Sql.LiteralPrecision(URowIdDefaultSize));
        }
    }
}
