using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.PgToSnow.DataTypes;

/// <summary>
/// PostgreSQL types that map directly to a single Snow type alias.
/// </summary>
[Export("GP->Snow", typeof(ITypeReplaceDelegate))]
[Export("Nz->Snow", typeof(ITypeReplaceDelegate))]
[Export("Pg->Snow", typeof(ITypeReplaceDelegate))]
[Export("RS->Snow", typeof(ITypeReplaceDelegate))]
public class PgSimpleDataTypeReplacer : TypeReplaceDelegate
{
    /// <summary>
    /// Ranges map to VARIANT, while multiranges and most arrays map to ARRAY. NUMERIC arrays are
    /// the exception and keep their own NUMERIC_ARRAY alias.
    /// </summary>
    protected override System.Collections.Generic.IDictionary<SqlType, SqlTypeAlias> Mappings { get; }
        = ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
            .Add(PgSql.NUMERIC, SqlTypeAlias.NUMBER)
            .Add(PgSql.NUMERIC_ARRAY, SqlTypeAlias.NUMERIC_ARRAY)
            .Add(PgSql.FLOAT4_ARRAY, SqlTypeAlias.ARRAY)
            .Add(PgSql.SMALLINT, SqlTypeAlias.NUMBER)
            .Add(PgSql.XID, SqlTypeAlias.NUMBER)
            .Add(PgSql.SMALLINT_ARRAY, SqlTypeAlias.ARRAY)
            .Add(PgSql.JSONB_ARRAY, SqlTypeAlias.ARRAY)
            .Add(PgSql.PG_LSN, SqlTypeAlias.NUMBER)
            .Add(PgSql.DATEMULTIRANGE, SqlTypeAlias.ARRAY)
            .Add(PgSql.DATERANGE, SqlTypeAlias.VARIANT)
            .Add(PgSql.INT8RANGE, SqlTypeAlias.VARIANT)
            .Add(PgSql.JSON_INPUT, SqlTypeAlias.VARCHAR)
            .Add(PgSql.TSRANGE, SqlTypeAlias.VARIANT);
}
