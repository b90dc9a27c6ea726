/*
 * Classifies symbol types as numeric, date or scalar by checking the type's value against fixed
 * sets of ANSI SqlType and Oracle OraType values, and is exported through MEF as the
 * IOraSymbolTypeHelper implementation. IsScalarType builds on the other two checks, so any type
 * that counts as numeric or date is also scalar. Each check returns false for a null type.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;


[Export(typeof(IOraSymbolTypeHelper))]
public class OraSymbolTypeHelper : IOraSymbolTypeHelper
{
    private HashSet<SqlType> AnsiDateTypes { get; } = [
        SqlType.Date,
        SqlType.Datetime,
        SqlType.DateTime2,
        SqlType.DateTimeOffset,
        SqlType.SmallDateTime,
        SqlType.Time,
        SqlType.Timestamp,
        SqlType.Timestamp_LTZ,
        SqlType.Timestamptz
    ];

    private HashSet<SqlType> AnsiNumericTypes { get; } = [
        SqlType.Bigint,
        SqlType.Decimal,
        SqlType.Double,
        SqlType.Float,
        SqlType.Int,
        SqlType.Money,
        SqlType.Numeric,
        SqlType.Number,
        SqlType.Real,
        SqlType.Smallint,
        SqlType.SmallMoney,
        SqlType.Tinyint,
    ];

    private HashSet<OraType> OracleNumericTypes { get; } = [
        OraType.BinaryDouble,
        OraType.BinaryFloat,
        OraType.BinaryInteger,
        OraType.PlsInteger,
        OraType.RowId];

    private HashSet<SqlType> AnsiScalarTypes { get; } = [
        SqlType.Bit,
        SqlType.Char,
        SqlType.NChar,
        SqlType.NText,
        SqlType.Text,
        SqlType.UNIQUEIDENTIFIER,
        SqlType.Varchar,
        SqlType.SysName,
        SqlType.Varbinary,
        SqlType.Image,
        SqlType.Binary,
        SqlType.Xml,
    ];

    private HashSet<OraType> OracleScalarTypes { get; } = [
        OraType.Varchar2,
        OraType.NVarchar2,
        OraType.Xmltype
    ];


    public bool IsNumericType(ISqlSymbolType type)
    {
        // The same underlying value is tested twice: once as a SqlType against the ANSI set and
        // once, cast to OraType, against the Oracle set, so a match in either set counts as
        // numeric.
        return type != null &&
            (AnsiNumericTypes.Contains(type.Value) ||
            OracleNumericTypes.Contains((OraType)type.Value));
    }

    public bool IsDateType(ISqlSymbolType type)
    {
        return type != null && AnsiDateTypes.Contains(type.Value);
    }

    public bool IsScalarType(ISqlSymbolType type)
    {
        if (type == null) return false;
        // The null check above has to come first because type.Value is read here.
        OraType oraType = (OraType)type.Value;
        return IsNumericType(type) ||
            IsDateType(type) ||
            AnsiScalarTypes.Contains(type.Value) ||
            OracleScalarTypes.Contains(oraType);
    }
}
