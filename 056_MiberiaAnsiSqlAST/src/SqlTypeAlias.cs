#pragma warning disable 0162
#pragma warning disable 1591

using System;

namespace Miberia.AnsiSql.AST {
/// <summary>
/// Values are Keyword ordinals and match the same-named SqlType members. LAST (231) is lower than
/// many aliases, so it cannot bound a range over SqlTypeAlias.
/// </summary>
public enum SqlTypeAlias {
	Numeric = 380, Number = 379, Decimal = 145, Dec = 143, Decfloat = 144, Double = 172, 
	Float = 213, Integer = 270, Int = 269, Smallint = 516, Bigint = 40, Tinyint = 568, 
	Real = 451, Float4 = 214, Float8 = 215, Int8 = 275, Bit = 44, Byteint = 54, 
	Char = 67, Character = 70, Clob = 77, NChar = 353, NClob = 356, NVarchar = 381, 
	Varchar = 617, Boolean = 47, Bool = 46, Time = 559, Date = 138, Timestamp = 560, 
	Timetz = 565, Binary = 41, Blob = 45, Varbinary = 615, Varbyte = 616, Geography = 229, 
	Geometry = 230, LAST = 231,
	// TIMESTAMPTZ at its keyword ordinal (as SqlType.Timestamptz): 039 RSConvertTypeSpellings maps the spelling to it.
	Timestamptz = 562,
	// ARRAY and VARIANT at their keyword ordinals (as SqlType.Array, Keyword.Variant): the PostgreSQL converter (211) maps
	// array, range and unknown types to them.
	Array = 20, Variant = 618,
	// TABLE at its keyword ordinal (as SqlType.Table): 099's result-set variable declarations.
	Table = 548,
	// STRING at its keyword ordinal (as SqlType.String): the BigQuery converter (199 BQSimpleDataTypeReplacer) keeps STRING.
	String = 536,
	// UNKNOWN (Keyword.Unknown): 211 gives a function without a RETURNS clause this return type.
	Unknown = 598,
	// The Oracle converter (186) spells these members in other cases: aliases of the same values.
	BIGINT = Bigint, BINARY = Binary, BIT = Bit, BOOL = Bool, BOOLEAN = Boolean, CHAR = Char, CHARACTER =
	Character, DATE = Date, DEC = Dec, DECIMAL = Decimal, DecFloat = Decfloat, FLOAT = Float, FLOAT4 = Float4,
	FLOAT8 = Float8, INT = Int, INTEGER = Integer, NCHAR = NChar, NCLOB = NClob, NUMBER = Number, NUMERIC =
	Numeric, REAL = Real, SMALLINT = Smallint, STRING = String, TIME = Time, TIMESTAMP = Timestamp, TINYINT =
	Tinyint, VARBINARY = Varbinary, VARCHAR = Varchar, VarChar = Varchar,
	// The DB2 converter (089) spells DECFLOAT in capitals.
	DECFLOAT = Decfloat,
	// The ETL type mapper (023 BaseSnowflakeTypeMapper) spells TIMETZ in capitals.
	TIMETZ = Timetz,
	// TIMESTAMP_NTZ at its keyword ordinal (Keyword.Timestamp_NTZ): 023's SSIS casts spell it in both cases.
	Timestamp_Ntz = 564, TIMESTAMP_NTZ = Timestamp_Ntz,
	// The target's decimal-float keyword (Keyword.Decfloat): 089 Db2DecfloatDataTypeReplacer keeps DECFLOAT where allowed.
	LowerNumericLiteral = Decfloat,
	// TEXT and XML at their keyword ordinals (Keyword.Text, Keyword.Xml), printed so: the T-SQL converter (099) maps
	// NTEXT/TEXT to TEXT and keeps XML.
	Text = 556, Xml = 637,
	// The Iceberg column converter's alias substitutions (125 SfIcebergColumnTypeConverter): its sources at the numbers
	// of the same-named SqlType members (DATETIME2NTZ6, DATETIMENTZ6, TIMEWTZ9 and TIMEWTZ6 have none), its targets
	// at the keyword of the Snowflake type they name (TIMESTAMP_NTZ, precision 9 by default; no keyword spells
	// TIMESTAMP_TZ(6), so TIMESTAMP_TZ6 prints TIMESTAMPTZ). No member is named as a type is spelled (DATETIME2 ...):
	// 144 reads a bracketed T-SQL type as an ANSI alias when one of that name stands here.
	DATETIME2NTZ = 1034, DATETIME2NTZ9 = 1035, DATETIMENTZ = 1036, DATETIMENTZ9 = 1037, TIMEWTZ = 1042,
	DATETIME2NTZ6 = 1051, DATETIMENTZ6 = 1052, TIMEWTZ9 = 1053, TIMEWTZ6 = 1054,
	TIMESTAMP_NTZ9 = Timestamp_Ntz, TIMESTAMP_TZ6 = Timestamptz
}
} // namespace Miberia.AnsiSql.AST
