/*
 * Replaces Datetime types with TIMESTAMP_NTZ, or with DATE when the conversion service sets
 * DisableDateAsTimestamp. The base TypeReplaceDelegate uses TypesToReplace to pick the nodes.
 * CreateTypeSize returns null and CreateType passes a null size, so the result never carries a
 * length or precision.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(ITypeReplaceDelegate))]
    public class OraToDateTypeReplacer : AnsiToSnow.TypeReplaceDelegate
    {
        private readonly OraConversionService conversionService;

        [ImportingConstructor]
        public OraToDateTypeReplacer(
            [Import(AllowDefault = true)] OraConversionService conversionService)
        {
            this.conversionService = conversionService;
        }

        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Datetime;
            }
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // The null-conditional treats a missing service like a false flag, so the default
            // result is TIMESTAMP_NTZ.
            var typeAlias = conversionService?.DisableDateAsTimestamp == true
                ? SqlTypeAlias.Date
                : SqlTypeAlias.TIMESTAMP_NTZ;
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(typeAlias), null);
        }

        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            return null;
        }
    }
}
