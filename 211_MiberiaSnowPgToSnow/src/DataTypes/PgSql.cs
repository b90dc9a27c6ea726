// Written for this build: the PostgreSQL type replacers (PgSimpleDataTypeReplacer, PgMoneyDataTypeReplacer,
// PgBitVaryingTypeReplacer) key their mappings by PgSql.X, which the first commit does not hold.
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Snow.PgToSnow.DataTypes;

/// <summary>
/// The SqlType values of PostgreSQL types, as the PostgreSQL nodes report them ((SqlType)kind of their
/// type keyword). Kinds that no PostgreSQL type node of this grammar reports (the array spellings, XID,
/// DATEMULTIRANGE, the JSON input type) get negative values of their own, so no node matches them and
/// their mapping entries stay distinct.
/// </summary>
public static class PgSql
{
    public const SqlType NUMERIC = SqlType.Numeric;
    public const SqlType SMALLINT = SqlType.Smallint;
    public const SqlType MONEY = (SqlType)PgType.Money;
    public const SqlType VARBIT = (SqlType)PgType.Varbit;
    public const SqlType PG_LSN = (SqlType)PgType.PgLsn;
    public const SqlType DATERANGE = (SqlType)PgType.Daterange;
    public const SqlType INT8RANGE = (SqlType)PgType.Int8Range;
    public const SqlType TSRANGE = (SqlType)PgType.Tsrange;
    public const SqlType NUMERIC_ARRAY = (SqlType)(-1);
    public const SqlType FLOAT4_ARRAY = (SqlType)(-2);
    public const SqlType SMALLINT_ARRAY = (SqlType)(-3);
    public const SqlType JSONB_ARRAY = (SqlType)(-4);
    public const SqlType XID = (SqlType)(-5);
    public const SqlType DATEMULTIRANGE = (SqlType)(-6);
    public const SqlType JSON_INPUT = (SqlType)(-7);
    // Types of other dialects and of PostgreSQL extensions (ltree, cube) that PgSimpleDataTypeUtils lists; this
    // grammar reads extension types as user-defined types, so no node reports these kinds either.
    public const SqlType WCHAR = (SqlType)(-8);
    public const SqlType LVARCHAR = (SqlType)(-9);
    public const SqlType LTREE = (SqlType)(-10);
    public const SqlType LQUERY = (SqlType)(-11);
    public const SqlType LTXTQUERY = (SqlType)(-12);
    public const SqlType CUBE = (SqlType)(-13);
    // NATIONAL CHAR and MEDIUMINT spellings PgRecordFieldDmlBind lists beside the kinds this grammar reports.
    public const SqlType NATIONAL_CHAR = (SqlType)(-14);
    public const SqlType MEDIUMINT = (SqlType)(-15);
}
