/*
 * Table-driven replacer for the four source dialects: it supplies a map from PostgreSQL type to a
 * single Snow type alias through the Mappings override, with no per-type code.
 */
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
    /// Scalar numeric kinds (NUMERIC, SMALLINT, XID, PG_LSN) go to Number, the array types and
    /// DATEMULTIRANGE to Array, the single ranges DATERANGE, INT8RANGE and TSRANGE to Variant, and
    /// JSON_INPUT to Varchar. ImmutableDictionary.Add throws on a duplicate key, so adding a type
    /// already in the chain fails when this property is initialized.
    /// </summary>
    protected override System.Collections.Generic.IDictionary<SqlType, SqlTypeAlias> Mappings { get; }
        = ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
            .Add(PgSql.NUMERIC, SqlTypeAlias.Number)
            .Add(PgSql.NUMERIC_ARRAY, SqlTypeAlias.Array)
            .Add(PgSql.FLOAT4_ARRAY, SqlTypeAlias.Array)
            .Add(PgSql.SMALLINT, SqlTypeAlias.Number)
            .Add(PgSql.XID, SqlTypeAlias.Number)
            .Add(PgSql.SMALLINT_ARRAY, SqlTypeAlias.Array)
            .Add(PgSql.JSONB_ARRAY, SqlTypeAlias.Array)
            .Add(PgSql.PG_LSN, SqlTypeAlias.Number)
            .Add(PgSql.DATEMULTIRANGE, SqlTypeAlias.Array)
            .Add(PgSql.DATERANGE, SqlTypeAlias.Variant)
            .Add(PgSql.INT8RANGE, SqlTypeAlias.Variant)
            .Add(PgSql.JSON_INPUT, SqlTypeAlias.Varchar)
            .Add(PgSql.TSRANGE, SqlTypeAlias.Variant);
}
