using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;


[Export(typeof(IOraSymbolTypeHelper))]
public class OraSymbolTypeHelper : IOraSymbolTypeHelper
{
    /// <summary>
    /// Membership decides IsDateType; a type found in none of these sets is neither numeric, date
    /// nor scalar.
    /// </summary>
    private HashSet<SqlType> AnsiDateTypes { get; } = [
        SqlType.DATE,
        SqlType.DATETIME,
        SqlType.DATETIME2,
        SqlType.DATETIMEOFFSET,
        SqlType.DATETIMN,
        SqlType.SMALLDATETIME,
        SqlType.TIME,
        SqlType.TIMEN,
        SqlType.TIMESTAMP,
        SqlType.TIMESTAMPLTZ,
        SqlType.TIMESTAMPTZ
    ];

    /// <summary>
    /// Membership here makes IsNumericType true, and so also IsScalarType.
    /// </summary>
    private HashSet<SqlType> AnsiNumericTypes { get; } = [
        SqlType.BIGINT,
        SqlType.DECIMAL,
        SqlType.DOUBLE,
        SqlType.FLOAT,
        SqlType.FLOATN,
        SqlType.INT,
        SqlType.INTN,
        SqlType.MONEY,
        SqlType.MONEYN,
        SqlType.NUMERIC,
        SqlType.NUSTR,
        SqlType.NVARCHAR,
        SqlType.REAL,
        SqlType.SMALLINT,
        SqlType.SMALLMONEY,
        SqlType.TINYINT,
        SqlType.DECIMALN,
        SqlType.NUMERICN
    ];

    private HashSet<OraType> OracleNumericTypes { get; } = [
        OraType.BINARY_DOUBLE,
        OraType.BINARY_FLOAT,
        OraType.BINARY_INTEGER,
        OraType.FLOAT,
        OraType.OIMAGEINT1,
        OraType.PLS_INTEGER,
        OraType.ROWID];

    private HashSet<SqlType> AnsiScalarTypes { get; } = [
        SqlType.BIT,
        SqlType.CHAR,
        SqlType.NCHAR,
        SqlType.NCHARN,
        SqlType.NCHARV,
        SqlType.NSTR,
        SqlType.NTEXT,
        SqlType.NVARCHARN,
        SqlType.NVARCHARV,
        SqlType.TEXT,
        SqlType.TEXTN,
        SqlType.UNIQUEIDENTIFIER,
        SqlType.VARCHAR,
        SqlType.CHARN,
        SqlType.CHARV,
        SqlType.VARCHARN,
        SqlType.VARCHARV,
        SqlType.SYSNAME,
        SqlType.NVARCHARB,
        SqlType.NVARCHARBN,
        SqlType.BITN,
        SqlType.VARBINARY,
        SqlType.IMAGE,
        SqlType.BINARY,
        SqlType.XML,
    ];

    private HashSet<OraType> OracleScalarTypes { get; } = [
        OraType.NULL,
        OraType.QUESTION_MARK,
        OraType.XMLTYPE
    ];


    /// <summary>
    /// False for null; checked against both the ANSI and the Oracle set using the same type value.
    /// </summary>
    public bool IsNumericType(ISqlSymbolType type)
    {
        return type != null &&
            (AnsiNumericTypes.Contains(type.Value) ||
            OracleNumericTypes.Contains(type.Value));
    }

    public bool IsDateType(ISqlSymbolType type)
    {
        return type != null && AnsiDateTypes.Contains(type.Value);
    }

    public bool IsScalarType(ISqlSymbolType type)
    {
        if (type == null) return false;
        // The value is taken as an OraType so the Oracle scalar set can be checked; the ANSI sets
        // use the same value as a SqlType.
        OraType oraType = type.Value;
        return IsNumericType(type) ||
            IsDateType(type) ||
            AnsiScalarTypes.Contains(type.Value) ||
            OracleScalarTypes.Contains(oraType);
    }
}
